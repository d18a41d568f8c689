/*
 * Usage figures read from JSON: minutes, data and SMS as doubles, plus the time of the last
 * update.
 */
using System;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class Consumption : EntityBase
    {
        [JsonProperty("Min")]
        public double Min { get; set; }

        [JsonProperty("Datos")]
        public double Data { get; set; }

        [JsonProperty("SMS")]
        public double Sms { get; set; }

        [JsonProperty("UltimaActualizacion")]
        public DateTime LastUpdate { get; set; }
    }
}
