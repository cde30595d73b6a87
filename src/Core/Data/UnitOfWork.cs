/*
 * Creates the EF context for this model. One compiled model is built under a lock on first use and
 * shared by all later instances. Each table is named after its type plus "Set" in dbo, and foreign
 * keys follow ForeignKeyIdConvention. The two links that have no scalar key are configured
 * explicitly.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Единица работы над моделью административной практики. Схема БД создаётся скриптом
    /// (Database/schema.sql), инициализатор EF отключён.
    /// </summary>
    public class UnitOfWork : UnitOfWorkBase
    {
        /// <summary>
        /// These two static fields guard and cache the compiled model for every instance.
        /// </summary>
        private static readonly object ModelLock = new object();
        private static DbCompiledModel _model;

        static UnitOfWork()
        {
            // With a null initializer EF neither creates nor checks the schema.
            Database.SetInitializer<UnitOfWork>(null);
        }

        public UnitOfWork(bool lazyLoadingEnabled)
            : this(CreateConnection(), lazyLoadingEnabled)
        {
        }

        private UnitOfWork(DbConnection connection, bool lazyLoadingEnabled)
            : base(connection, GetModel(connection))
        {
            Configuration.LazyLoadingEnabled = lazyLoadingEnabled;
            // Proxies go with the lazy flag. When it is false, entities are plain instances and
            // navigations load only when asked for.
            Configuration.ProxyCreationEnabled = lazyLoadingEnabled;
        }

        private static DbCompiledModel GetModel(DbConnection connection)
        {
            lock (ModelLock)
            {
                // Only the first call builds the model, using that first connection's provider.
                // Later callers reuse it whatever connection they pass.
                return _model ?? (_model = BuildModel().Build(connection).Compile());
            }
        }

        /// <summary>
        /// Каждая сущность - таблица dbo.&lt;Имя&gt;Set; навигация X со скаляром X_Id использует его как
        /// внешний ключ. Операции наследуются таблица-на-тип.
        /// </summary>
        private static DbModelBuilder BuildModel()
        {
            var builder = new DbModelBuilder();
            builder.Conventions.Add(new ForeignKeyIdConvention());
            // Table name is the type name plus "Set", so AdministrativeViolation maps to
            // dbo.AdministrativeViolationSet.
            builder.Types().Configure(x => x.ToTable(x.ClrType.Name + "Set", "dbo"));
            foreach (var type in new[]
            {
                typeof(Operation), typeof(AdministrativeViolation), typeof(AdministrativePrescription), typeof(Presentment), typeof(AdministrativeAdmonishment),
                typeof(AdministrativeNotification), typeof(Photocopy), typeof(GISGMPChargeReference), typeof(RegionOption), typeof(LogSelect), typeof(Consider),
                typeof(Explanation), typeof(ViolationTemplate), typeof(EstablishedTemplate), typeof(ProtocolSupplementTemplate), typeof(PunishmentWordingType),
                typeof(AdministrativeAdmonishmentDispatchMethod), typeof(AdministrativeAdmonishmentStatementTemplate)
            })
            {
                // These types are registered explicitly so that they are part of the model even
                // when nothing reaches them by navigation.
                builder.RegisterEntityType(type);
            }
            // The protocol's decision is optional and requires its protocol. It is keyed by the
            // AdministrativeViolation_Id column of the decision table and deleted along with the
            // protocol.
            builder.Entity<AdministrationViolationDecision>()
                .HasRequired(x => x.AdministrativeViolation)
                .WithOptional(x => x.AdministrationViolationDecision)
                .Map(x => x.MapKey("AdministrativeViolation_Id"))
                .WillCascadeOnDelete(true);
            // Each protocol can have many notifications, with no collection on the protocol side.
            builder.Entity<AdministrativeNotification>()
                .HasOptional(x => x.AdministrativeViolation)
                .WithMany()
                .Map(x => x.MapKey("AdministrativeViolation_Id"));
            return builder;
        }
    }
}
