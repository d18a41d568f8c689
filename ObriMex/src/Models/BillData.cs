/*
 * Bill read from JSON: an optional invoice number, the amount owed and an optional due date, where
 * both nullables may be absent.
 */
using System;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class BillData : EntityBase
    {
        [JsonProperty("NroFactura")]
        public int? Code { get; set; }

        [JsonProperty("Monto")]
        public double Debt { get; set; }

        [JsonProperty("FechaVencimiento")]
        public DateTime? DueDate { get; set; }
    }
}
