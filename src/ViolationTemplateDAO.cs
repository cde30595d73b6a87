/*
 * Data access for ViolationTemplate records. The view eager-loads ArticleViolations with its
 * TypePerson and orders by article number, and a method filters by article id.
 */
using System.Collections;
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;
using System.Data.SqlClient;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class ViolationTemplateDAO : AbstractDAO<ViolationTemplate>
    {
        public ViolationTemplateDAO(UnitOfWorkBase context)
            : base(context) { }

        /// <summary>
        /// Include loads each template's article and person type in the same query, so callers of
        /// the view get the whole graph at once.
        /// </summary>
        protected override IQueryable<ViolationTemplate> DbSetView
        {
            get { return DbSet.Include(x=>x.ArticleViolations).Include(x => x.ArticleViolations.TypePerson)
                .OrderBy(x=>x.ArticleViolations.Number); }            
        }

        /// <summary>
        /// Built on DbSet, not DbSetView, so the list has no Number ordering. An unknown id gives
        /// an empty list.
        /// </summary>
        public IList ViolationTemplateByAdministrativeViolationId(long AdministrativeViolation_Id)
        {
            return DbSet.Include(x => x.ArticleViolations).Include(x => x.ArticleViolations.TypePerson).Where(x => x.ArticleViolations.Id == AdministrativeViolation_Id).ToList();
        }
    }
}
