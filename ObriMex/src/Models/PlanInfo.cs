/*
 * Plan read from JSON: identifiers, name, plan and contract type, monthly price, condition texts
 * and a list of attributes. The attribute list can be assigned by the deserializer or by code, but
 * it can only be read through the named properties, each of which picks one attribute by numeric
 * Id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class PlanInfo : EntityBase
    {
        public ObservableCollection<PlanInfo> Parent;

        [JsonProperty("IdPlan")]
        public string PlanId { get; set; }

        [JsonProperty("NombreFantasia")]
        public string Name { get; set; }

        [JsonProperty("TipoPlan")]
        public string PlanType { get; set; }

        [JsonProperty("TipoContrato")]
        public string ContractType { get; set; }

        [JsonProperty("TarifaMensual")]
        public double Price { get; set; }

        /// <summary>
        /// The private getter means outside code reaches attributes only through the Id-based
        /// properties below.
        /// </summary>
        [JsonProperty("Atributos")]
        public List<Attribute> Attributes { private get; set; }

        [JsonProperty("Comentarios")]
        public List<string> Conditions { get; set; }

        /// <summary>
        /// Each of these returns the first attribute whose Id matches, or null when none matches or
        /// the list is null. For example, with Ids 5, 10, 5 this one returns the first entry with
        /// Id 5.
        /// </summary>
        public Attribute MinutesAttribute => Attributes?.FirstOrDefault(attr => attr.Id == 5);

        public Attribute DataIncludedAttribute => Attributes?.FirstOrDefault(attr => attr.Id == 10);

        public Attribute DataEfficencyAttribute => Attributes?.FirstOrDefault(attr => attr.Id == 28);

        public Attribute WhatsappAttribute => Attributes?.FirstOrDefault(attr => attr.Id == 27);

        public Attribute MinutesInNetAttribute => Attributes?.FirstOrDefault(attr => attr.Id == 29);

        public Attribute RoamingAttribute => Attributes?.FirstOrDefault(attr => attr.Id == 30);

        public Attribute BenefitsAttribute => Attributes?.FirstOrDefault(attr => attr.Id == 34);

        /// <summary>
        /// One plan attribute as read from JSON: a numeric Id, two values, title and subtitle,
        /// section and help text.
        /// </summary>
        public class Attribute
        {
            [JsonProperty("IdAtributo")]
            public int Id { get; set; }

            [JsonProperty("Valor1")]
            public string Value1 { get; set; }

            [JsonProperty("Valor2")]
            public string Value2 { get; set; }

            [JsonProperty("Titulo")]
            public string Title { get; set; }

            [JsonProperty("Subtitulo")]
            public string Subtitle { get; set; }

            [JsonProperty("Seccion")]
            public string Section { get; set; }

            [JsonProperty("Ayuda")]
            public string Help { get; set; }
        }
    }
}
