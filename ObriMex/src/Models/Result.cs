using System;

namespace ObriMex.Models
{
    /// <summary>
    /// Data handed to a screen together with the time it was obtained: the cache's update time,
    /// or now for a fresh answer from the service.
    /// </summary>
    public class Result<T>
    {
        public T Data { get; set; }

        public DateTime LastModification { get; set; }

        public Result(T data)
            : this(data, DateTime.Now)
        {
        }

        public Result(T data, DateTime lastModification)
        {
            Data = data;
            LastModification = lastModification;
        }

        public string LastModificationDescription()
        {
            return $"Actualizado el {LastModification:dd/MM/yyyy HH:mm}";
        }
    }
}
