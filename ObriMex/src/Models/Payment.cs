/*
 * Payment reply code and text; success means the code equals "00" exactly.
 */
namespace ObriMex.Models
{
    public class Payment : EntityBase
    {
        public string ResponseCode { get; set; }
        public string ResponseDescription { get; set; }

        public bool IsSuccessful => ResponseCode == "00";
    }
}
