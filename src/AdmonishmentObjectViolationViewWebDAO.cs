/*
 * Builds the list of object violations for one admonishment by merging stored rows with unsaved
 * client edits. Stored rows are read once into memory. Each updated violation then either
 * overwrites the ViolationType of its matching row or is appended, and afterwards each deleted
 * violation removes its matching row. TryGetAnalogIndex decides matches by machinery type plus the
 * id of the car, attraction or equipment, not by primary key, and the merged list is returned as
 * an in-memory queryable.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Core.Data.Enums;
using IS.DaldeNia.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Core.Data.Infrastructure.ParamQuery.AdministrativeViolation;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class AdmonishmentObjectViolationViewWebDAO : AbstractDAO<Core.Data.AdmonishmentObjectViolation>
    {
        public AdmonishmentObjectViolationViewWebDAO(UnitOfWorkBase unitOfWork) : base(unitOfWork) { }

        protected override IQueryable<Core.Data.AdmonishmentObjectViolation> DbSetView
        {
            get
            {
                return base.DbSet
                            .Include(x => x.TypeMachinery)
                            .Include(x => x.ViolationType);
            }
        }

        protected override IQueryable<Core.Data.AdmonishmentObjectViolation> GetAllQueryMain(BaseQueryParam param)
        {
            if (!(param is AdmonishmentObjectViolation_QueryParam))
            {
                throw new Exception("Параметры не относятся к типу AdmonishmentObjectViolation_QueryParam.");
            }

            var concreteParam = (AdmonishmentObjectViolation_QueryParam)param;
            // Null update and delete lists become empty arrays on the parameter object itself, so
            // both loops below can run without checks.
            if (concreteParam.UpdatedViolations == null) concreteParam.UpdatedViolations = new Core.Data.AdmonishmentObjectViolation[] { };
            if (concreteParam.DeletedViolations == null) concreteParam.DeletedViolations = new Core.Data.AdmonishmentObjectViolation[] { };

            // ToList runs the database query here, and the merging below works on this
            // materialized list.
            var result = DbSetView.Where(x => x.AdministrativeAdmonishment_Id == concreteParam.AdministrativeAdmonishment_Id).ToList();

            //Если есть список добавляемых/обновляемых объектов, то по очереди для каждой записи выполняем проверку наличия записи в выборке:
            //1. Если запись найдена, то обновляем ее атрибуты
            //2. Иначе, добавляем ее в выборку
            foreach (var violFromClient in concreteParam.UpdatedViolations)
            {
                // Only ViolationType is copied onto a matched row; the client object's other
                // fields are not applied.
                int index = TryGetAnalogIndex(result, violFromClient);

                if (index > -1)
                {                    
                    result[index].ViolationType = violFromClient.ViolationType;
                }
                else
                {
                    result.Add(violFromClient);
                }
            }

            //Если относительно требуемых записей есть список удаляемых объектов, то их необходимо выпилить из выборки
            foreach (var violFromClient in concreteParam.DeletedViolations)
            {
                // Deletes run after updates, so a violation present in both lists ends up removed.
                // For example, stored [Car 5, Equipment 9] with updated [Attraction 2] and deleted
                // [Equipment 9] gives [Car 5, Attraction 2].
                int index = TryGetAnalogIndex(result, violFromClient);

                if (index > -1)
                {
                    // FindIndex returns the first match, so each deleted item removes only one
                    // row, even if several rows share the same object.
                    result.RemoveAt(index);
                }
            }

            // Any further query operators the caller applies run in memory over this list.
            return result.AsQueryable<Core.Data.AdmonishmentObjectViolation>();
        }

        /// <summary>
        /// Returns the index of the first row with the same machinery type and the same object id
        /// for that type, or -1 when none matches. violFromClient must have TypeMachinery_Id set,
        /// because .Value throws on null. Its type must be Car, Attraction or Equipment, otherwise
        /// an exception is thrown.
        /// </summary>
        public static int TryGetAnalogIndex(List<Core.Data.AdmonishmentObjectViolation> list, Core.Data.AdmonishmentObjectViolation violFromClient)
        {
            int result = -1;

            TypeMachineryEnum typeMachineryFromClient = (TypeMachineryEnum)violFromClient.TypeMachinery_Id.Value;
            switch (typeMachineryFromClient)
            {
                case TypeMachineryEnum.Car:
                    {                       
                        result = list.FindIndex(x => x.TypeMachinery_Id == violFromClient.TypeMachinery_Id
                                                  && x.Car_Id == violFromClient.Car_Id);                        
                        break;
                    }
                case TypeMachineryEnum.Attraction:
                    {
                        result = list.FindIndex(x => x.TypeMachinery_Id == violFromClient.TypeMachinery_Id
                                                  && x.Attraction_Id == violFromClient.Attraction_Id);
                        break;
                    }
                case TypeMachineryEnum.Equipment:
                    {
                        result = list.FindIndex(x => x.TypeMachinery_Id == violFromClient.TypeMachinery_Id
                                                  && x.Equipment_Id == violFromClient.Equipment_Id);
                        break;
                    }
                default:
                    {
                        throw new Exception("Неподдерживаемый тип объекта нарушения");
                    }                
            }

            return result;
        }
    }
}
