namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Базовый DAO: держит единицу работы.
    /// </summary>
    public abstract class AbstractDAO
    {
        protected UnitOfWorkBase _unitOfWork;

        protected AbstractDAO(UnitOfWorkBase unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
    }
}
