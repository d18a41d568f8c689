/*
 * Item with a link string and a link type read from JSON.
 */
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class LinkeableItem : EntityBase
    {
        [JsonProperty("Link")]
        public string Link { get; set; }

        [JsonProperty("Tipo")]
        public LinkeableItemType Type { get; set; }

        /// <summary>
        /// Parsed anew from Link's JSON on each read, but only when Type is DeepLink and Link is
        /// not blank; otherwise null. Invalid JSON makes the getter throw.
        /// </summary>
        public DeepLink DeepLink
        {
            get
            {
                if (Type.Equals(LinkeableItemType.DeepLink) && !string.IsNullOrWhiteSpace(Link))
                {
                    return JsonConvert.DeserializeObject<DeepLink>(Link);
                }

                return null;
            }
        }
    }
}
