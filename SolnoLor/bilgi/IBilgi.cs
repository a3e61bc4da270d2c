/*
 * Declares four string-returning methods and one void method taking a string.
 */
namespace SolnoLor.bilgi
{
    public interface IBilgi
    {
        string GetCihaz();
        string GetYol();
        void Kaydet(string data);
        string Yukle();

        string DatabaseYol();
    }
}
