namespace IS.DaldeNia.Core.Data.Domain.EPGU.Web
{
    /// <summary>
    /// Ответ проверки: код, сообщение и идентификатор найденной записи
    /// </summary>
    public class CheckBaseResponse
    {
        public long? Id { get; set; }
        public string Message { get; set; }
        public int Code { get; set; }

        public CheckBaseResponse(long? id, string message, int code)
        {
            Id = id;
            Message = message;
            Code = code;
        }
    }
}
