/*
 * Builds the raw SQL text for reading admonishment view rows of one personal-file number, which
 * the base view DAO gets from GetMainQueryString. The parameter must be an AdmonishmentQueryParam
 * whose PersonNumber is set and positive, otherwise an exception is thrown before any query text
 * exists.
 */
using System;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Core.Data.Infrastructure.ParamQuery.AdministrativeViolation;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;
using IS.DaldeNia.Platform.DAL.Common;


namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class AdministrativeAdmonishmentViewWebDAO : AbstractViewDAO<AdministrativeAdmonishmentView>
    {
        public AdministrativeAdmonishmentViewWebDAO(UnitOfWorkBase context)
            : base(context)
        {
        }


        protected override string GetMainQueryString(BaseQueryParam param)
        {
            if (!(param is AdmonishmentQueryParam))
            {
                throw new Exception("Тип параметров для выборки предостережений не является AdmonishmentQueryParam.");
            }

            var concreteParam = (AdmonishmentQueryParam)param;
            if (concreteParam.PersonNumber == null || concreteParam.PersonNumber <= 0)
            {
                throw new Exception("Отсутствует номер личного дела для запроса предостережений");
            }

            // The number is written straight into the text by string.Format, so PersonNumber 1542
            // gives a WHERE clause of PersonNumber = 1542.
            return string.Format("SELECT * FROM vwAdministrativeAdmonishment WHERE PersonNumber = {0}", concreteParam.PersonNumber);
        }
    }
}
