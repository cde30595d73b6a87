using System;

namespace IS.DaldeNia.Platform.Common
{
    public static class ExceptionHelper
    {
        /// <summary>
        /// Сообщение исключения вместе с сообщениями всех вложенных, по строке на каждое.
        /// </summary>
        public static string GetFullMessage(this Exception exception)
        {
            var message = exception.Message;
            for (var inner = exception.InnerException; inner != null; inner = inner.InnerException)
            {
                message += Environment.NewLine + inner.Message;
            }
            return message;
        }
    }
}
