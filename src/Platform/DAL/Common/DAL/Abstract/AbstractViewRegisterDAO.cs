namespace IS.DaldeNia.Platform.DAL.Common.DAL.Abstract
{
    /// <summary>
    /// Реестр над представлением с отбором по периоду на колонке dateFilterName.
    /// </summary>
    public abstract class AbstractViewRegisterDAO<T> : AbstractRegisterDAO<T> where T : class
    {
        protected AbstractViewRegisterDAO(UnitOfWorkBase unitOfWork) : base(unitOfWork) { }

        protected virtual string dateFilterName
        {
            get { return "OperationDate"; }
        }

        protected override string dateType
        {
            get { return dateFilterName; }
        }
    }
}
