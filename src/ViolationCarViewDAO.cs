/*
 * Lists a person's cars from the car view, archived or current according to isArchive. With
 * selectTop below 1 every match is returned with engine, work number and inspectorate columns. A
 * positive selectTop gives a TOP query with fewer columns.
 */
using System.Collections.Generic;
using System.Linq;

using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class ViolationCarViewDAO : AbstractDAO<ViolationCarView>
    {
        public ViolationCarViewDAO(UnitOfWorkBase context) : base(context) { }

        public List<ViolationCarView> Get(long personNumber, bool isArchive, long? inspectorate_Id = null, int selectTop = -1)
        {
            if (selectTop < 1)
            {
                return _unitOfWork.ExecuteQuery<ViolationCarView>("SELECT Id,Car_Id,Inspectorate_Id, Number,EngineNumber,WorkNumber, IssuedGrz, CarName, Mark, '' as Violations " +
                  "FROM vwCar WHERE PersonNumber = {0} AND IsArchive = {1}", personNumber, isArchive).ToList();
            }
            else
            {
                // selectTop is concatenated and also passed as argument {0}, so the filter values
                // bind as {1} and {2}.
                return _unitOfWork.ExecuteQuery<ViolationCarView>(
               "SELECT TOP " + selectTop + "Id, Car_Id, IssuedGrz, CarName, Mark FROM vwCar " +
               "WHERE PersonNumber = {1} AND IsArchive = {2}", selectTop, personNumber, isArchive).ToList();
            }
        }
    }
}
