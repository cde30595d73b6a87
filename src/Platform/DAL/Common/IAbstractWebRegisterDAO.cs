/*
 * Contract for paged registers. The three overloads differ only in how the total comes back and
 * whether selected ids mark rows as checked. AbstractRegisterDAO has methods with these
 * signatures.
 */
using System;
using System.Collections.Generic;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Постраничный реестр для веб-клиента.
    /// </summary>
    public interface IAbstractWebRegisterDAO<T>
    {
        List<T> GetWithPaging(long? Inspectorate_Id, DateTime? dateFrom, DateTime? dateTo, int start, int limit, string sort, string search, out int count, List<long> selectedItemsId);

        List<T> GetWithPaging(long? Inspectorate_Id, DateTime? dateFrom, DateTime? dateTo, int start, int limit, string sort, string search, out ITotalCounter count);

        List<T> GetWithPaging(long? Inspectorate_Id, DateTime? dateFrom, DateTime? dateTo, int start, int limit, string sort, string search, out int count);
    }
}
