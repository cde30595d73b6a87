/*
 * Notification tied to an inspector and optionally to one protocol, with its own number and date.
 */
using IS.DaldeNia.Platform.Core.Data;
using System;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Уведомление об административном правонарушении
    /// </summary>
    public class AdministrativeNotification
    {
        public long Id { get; set; }
        public long? Inspector_Id { get; set; }
        public Inspector Inspector { get; set; }
        /// <summary>
        /// There is no Person navigation, so the model treats this as a plain column, not a
        /// relationship.
        /// </summary>
        public long? Person_Id { get; set; }
        /// <summary>
        /// UnitOfWork maps this optional link to the AdministrativeViolation_Id column, and a
        /// protocol can have many notifications.
        /// </summary>
        public AdministrativeViolation AdministrativeViolation { get; set; }
        public long? NotificationNumber { get; set; }
        public DateTime? NotificationDate { get; set; }
    }
}
