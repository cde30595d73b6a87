using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Operation
{
    public class SubmittedDocumentDAO : AbstractDAO<SubmittedDocument>
    {
        public SubmittedDocumentDAO(UnitOfWorkBase context) : base(context) { }

        /// <summary>
        /// Загружает в единицу работы представленные по операции документы; загруженные записи появляются в коллекции операции.
        /// </summary>
        public List<SubmittedDocument> Load(long operation_Id)
        {
            return DbSet.Where(x => x.Operation_Id == operation_Id).ToList();
        }
    }
}
