/*
 * Defines two sqlite-net table classes, Stok and Sayim, which have identical columns and are each
 * mapped to their own table by class name. stokno is the primary key, and kod and adi are indexed
 * for lookups.
 */
using SQLite;
using Xamarin.Forms;

namespace SolnoLor
{
    public class Stok
    {
        [PrimaryKey]
        public int stokno { get; set; }
        /// <summary>
        /// The unique constraint makes a second row with the same barcode fail on insert; because
        /// the default is an empty string, two rows left unset also collide.
        /// </summary>
        [Unique]
        public string barkod { get; set; } = "";
        [Indexed]
        public string kod { get; set; } = "";
        [Indexed]
        public string adi { get; set; } = "";
        public double elimizdeadet { get; set; }
        public double sayimadet { get; set; }
        public string dpkod { get; set; } = "";
        public string pkod { get; set; } = "";
    }


    public class Sayim
    {
        [PrimaryKey]
        public int stokno { get; set; }
        [Unique]
        public string barkod { get; set; } = "";
        [Indexed]
        public string kod { get; set; } = "";
        [Indexed]
        public string adi { get; set; } = "";
        public double elimizdeadet { get; set; }
        public double sayimadet { get; set; }
        public string dpkod { get; set; } = "";
        public string pkod { get; set; } = "";
    }
}
