/*
 * Exposes the three GetWithPaging overloads of PresentmentViewDAO as explicit implementations of
 * IAbstractWebRegisterDAO<PresentmentView>, each passing its arguments unchanged to the base
 * method. Because the implementations are explicit, callers reach them only through a reference
 * typed as the interface.
 */
using System.Collections.Generic;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    /// <summary>
    /// Класс доступа к данным для Представлений
    /// </summary>
    public class PresentmentViewWebDAO : PresentmentViewDAO, IAbstractWebRegisterDAO<PresentmentView>
    {
        public PresentmentViewWebDAO(UnitOfWorkBase context) : base(context)
        {

        }

        /// <summary>
        /// The overloads differ in their last parameters: this one also takes selected ids and
        /// returns an int total, the next returns an ITotalCounter, and the last a plain int.
        /// </summary>
        List<PresentmentView> IAbstractWebRegisterDAO<PresentmentView>.GetWithPaging(long? Inspectorate_Id, System.DateTime? dateFrom, System.DateTime? dateTo, int start, int limit, string sort, string search, out int count, List<long> selectedItemsId)
        { return base.GetWithPaging(Inspectorate_Id, dateFrom, dateTo, start, limit, sort, search, out count, selectedItemsId); }

        List<PresentmentView> IAbstractWebRegisterDAO<PresentmentView>.GetWithPaging(long? Inspectorate_Id, System.DateTime? dateFrom, System.DateTime? dateTo, int start, int limit, string sort, string search, out IS.DaldeNia.Platform.DAL.Common.ITotalCounter count)
        { return base.GetWithPaging(Inspectorate_Id, dateFrom, dateTo, start, limit, sort, search, out count); }

        List<PresentmentView> IAbstractWebRegisterDAO<PresentmentView>.GetWithPaging(long? Inspectorate_Id, System.DateTime? dateFrom, System.DateTime? dateTo, int start, int limit, string sort, string search, out int count)
        { return base.GetWithPaging(Inspectorate_Id, dateFrom, dateTo, start, limit, sort, search, out count); }

    }
}
