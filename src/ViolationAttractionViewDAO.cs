/*
 * Lists a person's attractions from the attraction view as ViolationAttractionView rows for
 * choosing violation objects. The isArchive flag picks archived or current records. Violations is
 * always returned as an empty string column, to be filled in elsewhere. With selectTop below 1 all
 * matching rows come back with passport and placement columns. Otherwise a TOP query returns only
 * the id, mark and Violations columns.
 */
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class ViolationAttractionViewDAO : AbstractDAO<ViolationAttractionView>
    {
        public ViolationAttractionViewDAO(UnitOfWorkBase context) : base(context) { }

        public List<ViolationAttractionView> Get(long personNumber, bool isArchive, long? inspectorate_Id = null, int selectTop = -1)
        {
            // The default of -1, or zero, means no row limit.
            if (selectTop < 1)
            {
                _unitOfWork.ExecuteQuery<ViolationAttractionView>(
                   "SELECT Attraction_Id, Inspectorate_Id, AttractionMark, RegistrationNumber, WorkNumber, InstallationPosition, PassportSerie, PassportNumber, PassportIssueDate, PotentialBiomechanicalRisk, '' as Violations " +
                   " FROM vwAttraction WHERE PersonNumber = {0} AND IsArchive = {1}", personNumber, isArchive).ToList();
                return _unitOfWork.ExecuteQuery<ViolationAttractionView>(
                   "SELECT Attraction_Id,Inspectorate_Id, AttractionMark, RegistrationNumber, WorkNumber,  InstallationPosition, PassportSerie, PassportNumber, PassportIssueDate, PotentialBiomechanicalRisk, '' as Violations" +
                   " FROM vwAttraction WHERE PersonNumber = {0} AND IsArchive = {1}", personNumber, isArchive).ToList();
            }
            else
            {
                // The TOP count is concatenated into the SQL and is also passed as argument {0},
                // so personNumber and isArchive bind as {1} and {2}.
                return _unitOfWork.ExecuteQuery<ViolationAttractionView>(
                    "SELECT TOP " + selectTop + @"Attraction_Id, AttractionMark,'' as Violations " +
                    "FROM vwAttraction " +
                    "WHERE PersonNumber = {1} AND IsArchive = {2}", selectTop, personNumber, isArchive).ToList();

            }
        }
    }
}
