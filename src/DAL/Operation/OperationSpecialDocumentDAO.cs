/*
 * Reads the forms used by one operation. It loads them together with their form type and the
 * form's block and subtype in one query.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Operation
{
    public class OperationSpecialDocumentDAO : AbstractDAO<OperationSpecialDocument>
    {
        public OperationSpecialDocumentDAO(UnitOfWorkBase context) : base(context) { }

        /// <summary>
        /// Загружает в единицу работы бланки операции; загруженные записи появляются в коллекции операции.
        /// </summary>
        public List<OperationSpecialDocument> Load(long operation_Id)
        {
            // The Include chain fills SpecialDocument, its SpecialDocumentBlock and that block's
            // Subtype on each returned row, so callers can read the series and subtype directly.
            return DbSet.Include(x => x.SpecialDocumentType).Include(x => x.SpecialDocument.SpecialDocumentBlock.Subtype).Where(x => x.Operation_Id == operation_Id).ToList();
        }
    }
}
