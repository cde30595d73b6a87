/*
 * Reads AdministrationViolationDecision records through the base DAO's DbSet and DbSetView,
 * eager-loading whichever related data each caller needs: the AdministrativeViolation, the
 * punishment data or the inspector chain. Depending on the method, a lookup returns a list, the
 * first match, or null when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.AdministrativeViolation.Interface;
using IS.DaldeNia.DAL.Operation;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.SqlServer;


namespace IS.DaldeNia.DAL.AdministrativeViolation
{
	public class AdministrationViolationDecisionDAO:AbstractDAO<AdministrationViolationDecision>, IAdministrationViolationDecisionDAO
	{
        public AdministrationViolationDecisionDAO(UnitOfWorkBase context) : base(context)
        {

        }


        /// <summary>
        /// Matches on the Id of the linked AdministrativeViolation, not on the decision's own Id,
        /// and returns an empty list when none match.
        /// </summary>
        public List<AdministrationViolationDecision> GetByOperation(long operation_Id)
        {
            return DbSet.Include(y => y.AdministrativeViolation).Where(x => x.AdministrativeViolation.Id == operation_Id).ToList();
        }

        /// <summary>
        /// First() throws InvalidOperationException when the violation has no decision; if several
        /// exist, the one returned is whichever the database yields first.
        /// </summary>
        public AdministrationViolationDecision GetByAdmViolation(long operation_Id)
        {
            return DbSet.Where(x => x.AdministrativeViolation.Id == operation_Id).Include(y => y.AdministrativeViolation).First();
        }

        /// <summary>
        /// Looks up by the decision's own Id and loads AdministrativeViolation, its Inspector and
        /// that inspector's Inspectorate in one query; returns null when the Id is absent.
        /// </summary>
        public AdministrationViolationDecision GetByItForFSSP(long id)
        {
            return DbSet.Include(x => x.AdministrativeViolation.Inspector.Inspectorate).Where(x => x.Id == id).FirstOrDefault();
        }

        public AdministrationViolationDecision GetByAdmViolationWithItems(long id)
        {
            return DbSet.Where(x => x.AdministrativeViolation.Id == id)
                .Include(x => x.AdministrativeViolation)
                .Include(x => x.PunishmentType)
                .Include(x => x.PunishmentAbolitionReason).First();
        }




        #region Implementation of IAdministrationViolationDecisionDAO

        /// <summary>
        /// A null inspectorateId drops the filter and returns every decision from DbSetView;
        /// otherwise only decisions whose Inspector belongs to that inspectorate are returned.
        /// </summary>
        public List<AdministrationViolationDecision> GetForInspectorate(long? inspectorateId)
        {
            if (inspectorateId.HasValue)
                return DbSetView
                    .Include(x => x.PunishmentType)
                    .Where(x => x.Inspector.Inspectorate_Id == inspectorateId)
                    .ToList();
            else
                return DbSetView
                    .Include(x => x.PunishmentType)
                    .ToList();
        }

        #endregion
    }
}
