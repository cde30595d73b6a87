/*
 * Data access for the violation objects of a presentment. GetByPresentmentId returns all objects
 * linked to one presentment, or an empty list when there are none.
 */
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class PresentmentObjectViolationDAO : AbstractDAO<PresentmentObjectViolation>
    {
        public PresentmentObjectViolationDAO(UnitOfWorkBase context) : base(context) { }

        public List<PresentmentObjectViolation> GetByPresentmentId(long presentmentId)
        {
            return DbSetView
                .Where(x => x.Presentment_Id == presentmentId).ToList();

        }
    }
}
