/*
 * Produces the violations of one administrative prescription as the client currently sees them. It
 * loads the saved rows with their machinery and violation types, then overlays the client's
 * unsaved updates and deletions from the query parameter. GetAllQueryMain drives this, and
 * TryGetAnalogIndex matches a client item to a list item by machinery type plus the matching car,
 * attraction or equipment id. The result is a list wrapped with AsQueryable, so any query composed
 * on it runs in memory rather than in SQL.
 */
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Core.Data.Enums;
using IS.DaldeNia.Core.Data.Infrastructure;
using IS.DaldeNia.Core.Data.Infrastructure.ParamQuery.AdministrativeViolation;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data.Infrastructure;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using System.Collections.Generic;
using System;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    /// <summary>
    /// Представление нарушений предписаний
    /// </summary>
    public class PrescriptionObjectViolationViewWebDAO : AbstractDAO<PrescriptionObjectViolation>
    {
        public PrescriptionObjectViolationViewWebDAO(UnitOfWorkBase unitOfWork) : base(unitOfWork)
        {

        }

        /// <summary>
        /// Представление
        /// </summary>
        protected override IQueryable<PrescriptionObjectViolation> DbSetView
        {
            get
            {
                // Eager-loads TypeMachinery and ViolationType so both are filled on the rows that
                // GetAllQueryMain reads.
                return DbSet
                    .Include(x => x.TypeMachinery)
                    .Include(x => x.ViolationType);

            }
        }

        protected override IQueryable<PrescriptionObjectViolation> GetAllQueryMain(BaseQueryParam param)
        {
            // Only a PrescriptionObjectViolationQueryParam is accepted; any other parameter type
            // raises a plain Exception.
            if (!(param is PrescriptionObjectViolationQueryParam))
                throw new Exception("Параметры не относятся к типу PrescriptionObjectViolationQueryParam.");

            PrescriptionObjectViolationQueryParam concreteParam = ((PrescriptionObjectViolationQueryParam)param);

            // Null update and delete arrays are replaced with empty ones so the loops need no null
            // checks; this writes back into the caller's parameter object.
            if (concreteParam.UpdatedViolations == null)
                concreteParam.UpdatedViolations = new PrescriptionObjectViolation[] { };

            if (concreteParam.DeletedViolations == null)
                concreteParam.DeletedViolations = new PrescriptionObjectViolation[] { };

            //Полный набор данных из базы
            List<PrescriptionObjectViolation> existsAndAddedWithClient = DbSetView.Where(x => x.AdministrativePrescription_Id == concreteParam.AdministrativePrescription_Id).ToList();

            // A matched update copies only ViolationType onto the existing row, leaving the row's
            // other fields as loaded; an unmatched update is appended as a new item.
            foreach (var violFromClient in concreteParam.UpdatedViolations)
            {
                int existItemIndex = TryGetAnalogIndex(existsAndAddedWithClient, violFromClient);

                if (existItemIndex > -1)
                {
                    existsAndAddedWithClient[existItemIndex].ViolationType = violFromClient.ViolationType;
                }
                else
                    existsAndAddedWithClient.Add(violFromClient);
            }

            // Deletions run after updates, so an item the client both added and deleted is removed
            // again. Only the first match is removed, and unmatched deletions are ignored.
            foreach (var violFromClient in concreteParam.DeletedViolations)
            {
                int existItemIndex = TryGetAnalogIndex(existsAndAddedWithClient, violFromClient);
                if (existItemIndex > -1)
                {
                    existsAndAddedWithClient.RemoveAt(existItemIndex);
                }
            }

            return existsAndAddedWithClient.AsQueryable();
        }

        /// <summary>
        /// Попытка найти аналог заносимого объекта в переданном списке
        /// </summary>
        /// <param name="list">Список</param>
        /// <param name="violFromClient">Объект, который ищется в списке</param>
        /// <returns>Индекс найденного объекта или -1</returns>
        public static int TryGetAnalogIndex(List<PrescriptionObjectViolation> list, PrescriptionObjectViolation violFromClient)
        {
            int existItemIndex = -1;

            // TypeMachinery_Id must have a value, since .Value throws InvalidOperationException on
            // null. A machinery type other than car, attraction or equipment leaves the index at
            // -1, so such items never match.
            TypeMachineryEnum machineryType = (TypeMachineryEnum)violFromClient.TypeMachinery_Id.Value;
            if (machineryType == TypeMachineryEnum.Car)
            {
                // For example, a client car with Car_Id 7 matches the first list item that has the
                // same TypeMachinery_Id and Car_Id 7.
                existItemIndex = list.FindIndex(x => x.TypeMachinery_Id == violFromClient.TypeMachinery_Id && x.Car_Id == violFromClient.Car_Id);
            }
            else if (machineryType == TypeMachineryEnum.Attraction)
            {
                existItemIndex = list.FindIndex(x => x.TypeMachinery_Id == violFromClient.TypeMachinery_Id && x.Attraction_Id == violFromClient.Attraction_Id);
            }
            else if (machineryType == TypeMachineryEnum.Equipment)
            {
                existItemIndex = list.FindIndex(x => x.TypeMachinery_Id == violFromClient.TypeMachinery_Id && x.Equipment_Id == violFromClient.Equipment_Id);
            }

            return existItemIndex;
        }
    }
}
