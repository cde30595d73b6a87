/*
 * Lists a person's equipment from the equipment view as ViolationEquipmentView rows. Instead of an
 * archive flag, it keeps equipment whose archive date is after the end of today. With selectTop
 * below 1 every match is returned with passport, placement and inspectorate columns. A positive
 * selectTop returns a TOP query with name, mark and an empty Violations column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class ViolationEquipmentViewDAO : AbstractDAO<ViolationEquipmentView>
    {
        public ViolationEquipmentViewDAO(UnitOfWorkBase context) : base(context) { }

        public List<ViolationEquipmentView> Get(long personNumber, bool isArchive, long? inspectorate_Id = null, int selectTop = -1)
        {
            // The comparison bound is whatever DateHelper.EndOfDay gives for the current date,
            // taken once per call.
            DateTime today = DateHelper.EndOfDay(DateTime.Now.Date);
            if (selectTop < 1)
            {
                // ISNULL swaps a missing ArchiveDate for a fixed far-future literal, so unarchived
                // equipment passes the comparison. Equipment archived on a later day is still
                // listed.
                return _unitOfWork.ExecuteQuery<ViolationEquipmentView>("SELECT Id as Equipment_Id, FactoryNumber ,Inspectorate_Id, Name as EquipmentName,InstallationPosition,PassportSerie,PassportNumber,IssueDate as IssuePassportDate, MarkName as Mark,'' as Violations " +
                                                                        "FROM vwEquipment WHERE PersonNumber = {0} AND ISNULL(ArchiveDate,'20990101') > {1}", personNumber, today).ToList();
            }
            else
            {
                // selectTop is concatenated and also passed as argument {0}, so personNumber and
                // the date bind as {1} and {2}.
                return _unitOfWork.ExecuteQuery<ViolationEquipmentView>(
               "SELECT TOP " + selectTop + "Id as Equipment_Id, Name as EquipmentName, MarkName as Mark,'' as Violations " +
               "FROM vwEquipment " +
               "WHERE PersonNumber = {1} AND ISNULL(ArchiveDate,'20990101') > {2}", selectTop, personNumber, today).ToList();
            }
        }
    }
}
