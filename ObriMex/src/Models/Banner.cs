/*
 * Banner read from JSON as an image path and display order, plus a Clickable flag and the
 * inherited link.
 */
using Newtonsoft.Json;

namespace ObriMex.Models
{
    public class Banner : LinkeableItem
    {
        [JsonProperty("RutaImagen")]
        public string ImageUrl { get; set; }

        [JsonProperty("Orden")]
        public int Order { get; set; }

        public bool Clickable { get; set; }
    }
}
