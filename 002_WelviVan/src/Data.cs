using System;

namespace WelviVan
{
    /// <summary>
    /// One photo of the app: when it was taken, its file and where.
    /// </summary>
    public class Data
    {
        public DateTime DT;
        public string PATH;
        public double LATITUDE;
        public double LONGITUDE;
    }
}
