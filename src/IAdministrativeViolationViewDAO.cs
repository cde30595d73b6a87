/*
 * Read contract for administrative violation views: lookup by id from the base interface, plus a
 * penalty report for a date range and a nullable inspectorate id.
 */
using System.Collections.Generic;
using System;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data.Domain.AdministrativeViolation.Views;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    /// <summary>
    /// Интерфейс DAO-класса для класса AdministrativeViolationView
    /// </summary>
    public interface IAdministrativeViolationViewDAO : IAbstractGetIdDAO<AdministrativeViolationView>
    {
        List<PenaltyReportView> GetHalfSumAdmViolation(long? inspectorate_Id, DateTime beginDate, DateTime endDate);
    }
}
