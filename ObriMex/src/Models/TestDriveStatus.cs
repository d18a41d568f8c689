/*
 * Test drive dates read from JSON, plus a status derived from them. Status is computed on every
 * read from the dates and the local clock, so it can change over time even when no field changes.
 */
using System;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class TestDriveStatus : EntityBase
    {
        public enum ActivationStatus
        {
            Inactive,
            Processing,
            Active,
            Completed,
            Unavailable
        }

        [JsonProperty("FechaSolicitud")]
        public DateTime? InitDate { get; set; }

        [JsonProperty("FechaActivacion")]
        public DateTime? ActivationDate { get; set; }

        [JsonProperty("FechaFinTD")]
        public DateTime? DueDate { get; set; }

        [JsonProperty("FechaFinOferta")]
        public DateTime? PromoEndDate { get; set; }

        /// <summary>
        /// Checks run in order: no request date gives Inactive, and no activation date gives
        /// Processing; after that, DueDate decides. For example, if the test drive is activated,
        /// DueDate passed yesterday and PromoEndDate is next week, the result is Completed; if
        /// PromoEndDate is also past or absent, the result is Unavailable.
        /// </summary>
        public ActivationStatus Status
        {
            get
            {
                if (!InitDate.HasValue)
                {
                    return ActivationStatus.Inactive;
                }

                if (!ActivationDate.HasValue)
                {
                    return ActivationStatus.Processing;
                }

                var now = DateTime.Now;

                if (DueDate.HasValue)
                {
                    if (now < DueDate)
                    {
                        return ActivationStatus.Active;
                    }

                    if (PromoEndDate.HasValue)
                    {
                        if (now < PromoEndDate.Value)
                        {
                            return ActivationStatus.Completed;
                        }
                    }
                    return ActivationStatus.Unavailable;
                }

                // An activated test drive without a DueDate falls back to Inactive.
                return ActivationStatus.Inactive;
            }
        }
    }
}
