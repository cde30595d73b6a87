/*
 * Loads the first administrative prescription tied to a revision violation id. It eagerly includes
 * the article violations with their person type and the inspector's inspectorate, and returns null
 * when nothing matches.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using System.Data.Entity;
using System.Linq;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class AdministrativePrescriptionWebDAO : AdministrativePrescriptionDAO
    {
        public AdministrativePrescriptionWebDAO(UnitOfWorkBase context) : base(context)
        {
        }

        public AdministrativePrescription GetByRevisionViolationId(long id)
        {
            return this.DbSet
                       .Include(x => x.ArticleViolations)
                       .Include(x => x.ArticleViolations.TypePerson)
                       .Include(x => x.Inspector.Inspectorate)
                       .FirstOrDefault(x => x.RevisionViolation_Id == id);
        }
    }
}
