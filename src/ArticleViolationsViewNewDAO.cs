/*
 * Read-only data access for article violation rows. The base view DAO builds its queries on top of
 * the text returned here, which selects every column of vwArticleViolations and filters nothing
 * itself.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class ArticleViolationsViewNewDAO : AbstractViewDAO<ArticleViolationsView>
    {
        public ArticleViolationsViewNewDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork)
        {
        }

        protected override string GetMainQueryString(BaseQueryParam param)
        {
            return
                "SELECT * FROM vwArticleViolations";
        }
    }
}
