/*
 * Queries the ArticleViolations catalogue, filtered by person type and by whether taxi or
 * attraction articles may be shown, with TypePerson loaded on the reads. It finds a free Id by
 * probing ArticleViolationsSet with raw SQL.
 */
using System.Collections;
using System.Data;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.AdministrativeViolation.Interface;
using IS.DaldeNia.Platform.DAL.Common;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using IS.DaldeNia.Platform.Common;



namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class ArticleViolationsDAO:AbstractDAO<ArticleViolations>,IArticleViolationsDAO
    {
        public ArticleViolationsDAO(UnitOfWorkBase context) : base(context)
        {

        }

        protected override IQueryable<ArticleViolations> DbSetView
        {
            get { return base.DbSet.Include(x => x.TypePerson); }
        }

        public IList GetArticleViolationsByIDTypePerson(long idTypePerson, bool showTaxi, bool showAttraction)
        {
            // Only active articles are returned. A taxi or attraction article is kept only when
            // its flag is allowed; for example, showTaxi false hides every IsTaxi row. Results
            // follow OrderNumber.
            return DbSet.Include(x => x.TypePerson).Where(x => x.TypePerson.Id == idTypePerson && x.IsActive && (!x.IsTaxi || showTaxi) && (!x.IsAttraction || showAttraction)).OrderBy(x => x.OrderNumber).ToList();
        }

		public IList GetArticleViolationsForAll(bool showTaxi, bool showAttraction)
		{
			// Applies the same taxi and attraction rules but drops the person type and IsActive
			// filters, so inactive articles are included.
			return DbSet.Include(x => x.TypePerson).Where(x => (!x.IsTaxi || showTaxi) && (!x.IsAttraction || showAttraction)).OrderBy(x => x.OrderNumber).ToList();
		}

        public ArticleViolations GetArticleViolationsByNumber(long idTypePerson, string number)
        {
            return DbSet.Include(x => x.TypePerson).Where(x => x.TypePerson_Id == idTypePerson && x.Number == number).FirstOrDefault();
        }


        public long GetNewId()
        {
            // Starts from the highest Id, or 0 for an empty table, then steps up until no row has
            // that Id; with MAX 41 the first probe is 42.
            long id = _unitOfWork.ExecuteQuery<long?>("SELECT MAX(Id) FROM ArticleViolationsSet").FirstOrDefault() ?? 0;
            ArticleViolations article;
            do
            {
                id++;
                article = _unitOfWork.ExecuteQuery<ArticleViolations>("SELECT * FROM ArticleViolationsSet WHERE Id=" + id.ToString()).FirstOrDefault();
            } 
            while (article!=null);
            return id;
        }
        public ArticleViolations GetArticleViolationByNumber(string number, long idTypePerson)
        {
            // Unlike GetArticleViolationsByNumber, ties on number are broken by the lowest
            // OrderNumber.
            return DbSet.Include(x => x.TypePerson).Where(x => x.TypePerson.Id == idTypePerson && x.Number == number).OrderBy(x=>x.OrderNumber).FirstOrDefault();
        }

        

    }
}
