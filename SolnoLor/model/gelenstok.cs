/*
 * Holds one stock record: its text fields default to "0", while elimizdeadet, a double, defaults
 * to zero.
 */
namespace SolnoLor.model
{
    public class gelenstok
    {
        public string stokno { get; set; } = "0";
        public string barkod { get; set; } = "0";
        public string kod { get; set; } = "0";
        public string adi { get; set; } = "0";
        public double elimizdeadet { get; set; }
        public string dpkod { get; set; } = "0";
        public string pkod { get; set; } = "0";
    }
}
