/*
 * Two data-access classes for administrative prescription view rows. The first adds the web
 * register interface to the existing prescription view DAO by forwarding each interface overload
 * to the base method with the same parameters. The second supplies raw SQL to the base view DAO
 * after checking the parameter type and number. For one personal-file number, that SQL returns
 * every column of the prescription view plus a per-prescription count of linked object violations.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;
using IS.DaldeNia.Core.Data.Infrastructure.ParamQuery.AdministrativeViolation;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using System;
using System.Collections.Generic;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class AdministrativePrescriptionViewWebDAO : AdministrativePrescriptionViewDAO,
                                                         IAbstractWebRegisterDAO<AdministrativePrescriptionView>
  {

        public AdministrativePrescriptionViewWebDAO(UnitOfWorkBase context) : base(context) 
        {   
        }        

        /// <summary>
        /// Explicit implementation, reachable only through an IAbstractWebRegisterDAO reference;
        /// this overload also passes the ids of selected items and reports the total as an int.
        /// </summary>
        List<AdministrativePrescriptionView> IAbstractWebRegisterDAO<AdministrativePrescriptionView>.GetWithPaging(long? Inspectorate_Id,
                                                                                                                   DateTime? dateFrom,
                                                                                                                   DateTime? dateTo,
                                                                                                                   int start, int limit,
                                                                                                                   string sort,
                                                                                                                   string search,
                                                                                                                   out int count,
                                                                                                                   List<long> selectedItemsId)
        {
            return base.GetWithPaging(Inspectorate_Id, dateFrom, dateTo, start, limit, sort, search, out count, selectedItemsId);
        }

        /// <summary>
        /// Same forwarding, but the total comes back as an ITotalCounter object instead of an int.
        /// </summary>
        List<AdministrativePrescriptionView> IAbstractWebRegisterDAO<AdministrativePrescriptionView>.GetWithPaging(long? Inspectorate_Id,
                                                                                                                   DateTime? dateFrom,
                                                                                                                   DateTime? dateTo,
                                                                                                                   int start, int limit,
                                                                                                                   string sort,
                                                                                                                   string search,
                                                                                                                   out ITotalCounter count)
        {
            return base.GetWithPaging(Inspectorate_Id, dateFrom, dateTo, start, limit, sort, search, out count);
        }

        /// <summary>
        /// Overload without selected item ids; the total is reported as an int.
        /// </summary>
        List<AdministrativePrescriptionView> IAbstractWebRegisterDAO<AdministrativePrescriptionView>.GetWithPaging(long? Inspectorate_Id, 
                                                                                                                   DateTime? dateFrom,
                                                                                                                   DateTime? dateTo,
                                                                                                                   int start, int limit,
                                                                                                                   string sort,
                                                                                                                   string search,
                                                                                                                   out int count)
        {
            return base.GetWithPaging(Inspectorate_Id, dateFrom, dateTo, start, limit, sort, search, out count);
        }
    }

    /// <summary>
    /// Unlike the class above, this one builds its own query text and takes a UnitOfWork rather
    /// than a UnitOfWorkBase.
    /// </summary>
    public class AdministrativePrescriptionViewWebDAONew : AbstractViewDAO<AdministrativePrescriptionView>
    {
        public AdministrativePrescriptionViewWebDAONew(UnitOfWork context)
            : base(context)
        {
        }

        protected override string GetMainQueryString(BaseQueryParam param)
        {
            if (!(param is PrescriptionQueryParam))
            {
                throw new Exception("Тип параметров для выборки предписаний не является PrescriptionQueryParam.");
            }

            var concreteParam = (PrescriptionQueryParam)param;
            // A null or non-positive number is rejected, so the query is never built without a
            // person filter.
            if (concreteParam.PersonNumber == null || concreteParam.PersonNumber <= 0)
            {
                throw new Exception("Отсутствует номер личного дела для запроса предписаний");
            }

            // The inner query groups the person's prescriptions by Id and counts joined violation
            // rows, and the outer JOIN attaches that count to the full view row. Because the inner
            // join is LEFT OUTER and count skips NULL ids, a prescription with no violations still
            // gets ViolationsCount 0, while one with three PrescriptionObjectViolationSet rows
            // gets 3. The outer JOIN is an inner join, so only prescriptions that passed the
            // person filter in the subquery are returned, each once.
            return "SELECT prescr.*, combinedTable.ViolationsCount "
                 + "FROM vwAdministrativePrescription prescr "
                 + "JOIN (SELECT prescr.Id as Id, count(viol.Id) as ViolationsCount "
                 + "FROM vwAdministrativePrescription prescr "
                 + "LEFT OUTER JOIN PrescriptionObjectViolationSet viol ON prescr.Id = viol.AdministrativePrescription_Id "
                 + string.Format("WHERE PersonNumber = {0} GROUP BY prescr.Id", concreteParam.PersonNumber)
                 + ") combinedTable on prescr.Id = combinedTable.Id";
        }
    }

}
