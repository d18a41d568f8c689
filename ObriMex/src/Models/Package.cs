/*
 * Describes one offer package, mostly as display strings plus a numeric amount and a highlight
 * flag; with no JsonProperty attributes, its JSON keys match the property names.
 */
using System;

namespace ObriMex.Models
{
    public class Package : EntityBase
    {
        public Package()
        {
        }

        public string Name { get; set; }

        public double Amount { get; set; }

        public string Data { get; set; }

        public string Minutes { get; set; }

        public string Duration { get; set; }

        public string Type { get; set; }

        public bool Highlighted { get; set; }

        public string Description { get; set; }
    }
}
