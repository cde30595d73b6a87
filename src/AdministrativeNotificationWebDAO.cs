/*
 * Reads administrative violation notifications through Entity Framework, always starting from
 * DbSetView, so each returned notification carries its Inspector. The single-item lookups and the
 * maximum-number query wrap any failure in an ApplicationException whose text adds the full inner
 * message. The paged search wraps failures in an Exception with errorMassage as message and the
 * original as inner exception. The paged search applies the caller's dynamic filters and sort
 * first, then the fixed filters, then counts, and only then fetches a page.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class AdministrativeNotificationWebDAO : AbstractDAO<Core.Data.AdministrativeNotification>
    {
        public AdministrativeNotificationWebDAO(UnitOfWork context)
            : base(context)
        {
        }

        protected string errorMassage
        {
            get
            {
                return "Ошибка получения данных по уведомлению об административном правонарушении:";
            }
        }

        protected override IQueryable<Core.Data.AdministrativeNotification> DbSetView
        {
            get
            {
                return base.DbSet.Include(x => x.Inspector);
            }
        }

        /// <summary>
        /// Single throws when no row or more than one row has this id, so a missing id surfaces as
        /// an ApplicationException rather than null.
        /// </summary>
        public override Core.Data.AdministrativeNotification GetById(long id)
        {
            try
            {
                return DbSetView.Single(x => x.Id == id);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Ошибка получения уведомления об адм. правонарушении:" + Environment.NewLine + ExceptionHelper.GetFullMessage(ex));
            }
        }

        public Core.Data.AdministrativeNotification GetByAdministrativeViolation(long administrativeViolation_Id)
        {
            try
            {
                // Returns null when no notification links to the violation, but more than one
                // match throws, so at most one notification per violation is expected.
                return DbSetView.SingleOrDefault(x => x.AdministrativeViolation.Id == administrativeViolation_Id);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Ошибка получения уведомления об адм. правонарушении:" + Environment.NewLine + ExceptionHelper.GetFullMessage(ex));
            }

        }

        public long? GetMaxNotificationNumber()
        {
            try
            {
                return DbSetView.Max(x => x.NotificationNumber);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Ошибка получения номера уведомления об адм. правонарушении:" + Environment.NewLine + ExceptionHelper.GetFullMessage(ex));
            }
        }

        /// <summary>
        /// page is 1-based and count returns the number of matching rows before paging; a null id
        /// or date turns off its own filter.
        /// </summary>
        public List<Core.Data.AdministrativeNotification> GetAllWithPaging(long? person_Id, long? inspectorate_Id, DateTime? startDate, DateTime? endDate, 
                                                                 int limit, int page, string sortBy, string defaultSortBy, 
                                                                 IDictionary<string, SearchItem> searchBy, IDictionary<string, string> searchByType, out ITotalCounter count)
        {
            try
            {
                var result = DbSetView.WhereDynamic(searchBy, searchByType)
                                      .OrderDynamic(sortBy, defaultSortBy);

                if (person_Id != null)
                {
                    result = result.Where(x => x.Person_Id == person_Id);
                }

                if (inspectorate_Id != null) 
                {
                    result = result.Where(x => x.Inspector.Inspectorate_Id == inspectorate_Id);
                }

                if (startDate.HasValue)
                {
                    // Both bounds pass through DateHelper day-boundary helpers before the
                    // comparison, and both comparisons are inclusive.
                    DateTime? sd = DateHelper.StartOfDay(startDate);
                    result = result.Include(x => x.Inspector).Where(x => x.NotificationDate >= sd);
                }

                if (endDate.HasValue)
                {
                    DateTime? ed = DateHelper.EndOfDay(endDate);
                    result = result.Where(x => x.NotificationDate <= ed);
                }

                count = new TotalCounterBase() { Count = result.Count() };
                // When the count is zero no page query is sent and an empty list is returned;
                // otherwise page 3 with limit 20 skips 40 rows and takes up to 20.
                return count.Count > 0 ? result.Skip((page - 1) * limit).Take(limit).ToList() : new List<Core.Data.AdministrativeNotification>();
            }
            catch (Exception ex)
            {
                throw new Exception(errorMassage, ex);
            }
        }

    }
}
