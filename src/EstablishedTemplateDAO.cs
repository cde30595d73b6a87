/*
 * Data access for EstablishedTemplate records. The overridden view eager-loads each template's
 * ArticleViolations and its TypePerson and sorts by article number. The lookup method filters on
 * the article id instead.
 */
using System.Collections;
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;
using System.Data.SqlClient;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class EstablishedTemplateDAO : AbstractDAO<EstablishedTemplate>
    {
        public EstablishedTemplateDAO(UnitOfWorkBase context)
            : base(context) { }

        /// <summary>
        /// Include fetches the article and its person type in the same query, so reading them
        /// afterwards needs no extra load.
        /// </summary>
        protected override IQueryable<EstablishedTemplate> DbSetView
        {
            get
            {
                return DbSet.Include(x => x.ArticleViolations).
                    Include(x => x.ArticleViolations.TypePerson).
                    OrderBy(x => x.ArticleViolations.Number); 
            }
        }

        /// <summary>
        /// Queries DbSet rather than DbSetView, so rows are not sorted by Number. An id with no
        /// match yields an empty list.
        /// </summary>
        public IList EstablishedTemplateByAdministrativeViolationId(long AdministrativeViolation_Id)
        {
            return DbSet.Include(x => x.ArticleViolations).
                Include(x => x.ArticleViolations.TypePerson).
                Where(x => x.ArticleViolations.Id == AdministrativeViolation_Id).ToList();
        }

    }
}
