namespace IS.DaldeNia.Core.Data.Enums
{
    /// <summary>
    /// Вид техники (TypeMachinerySet)
    /// </summary>
    public enum TypeMachineryEnum
    {
        Car = 1,
        Attraction = 2,
        Equipment = 3
    }
}
