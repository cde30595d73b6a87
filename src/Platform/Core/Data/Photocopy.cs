namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Скан документа; связан с объектом по Object_Id и виду ObjectType
    /// </summary>
    public class Photocopy
    {
        public long Id { get; set; }
        public long Object_Id { get; set; }
        public string ObjectType { get; set; }
    }
}
