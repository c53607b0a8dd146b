// Stand-in for the ad service's SDK (SOMAWP7.SomaAd), which can't be had here. It serves one banner:
// ad.png beside the program, copied into the isolated store, with a link on this machine.
using System;
using System.IO;
using System.IO.IsolatedStorage;

namespace SOMAWP7
{
    public class SomaAd : IDisposable
    {
        private const string AD_FILE = "ad.png";

        public int Adspace { get; set; }

        public int Pub { get; set; }

        public int AdSpaceHeight { get; set; }

        public int AdSpaceWidth { get; set; }

        public string Status { get; private set; }

        public string AdImageFileName { get; private set; }

        public bool ImageOK { get; private set; }

        public string Uri { get; private set; }

        public void GetAd()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream source = File.OpenRead(Path.Combine(AppContext.BaseDirectory, AD_FILE)))
            using (Stream target = store.OpenFile(AD_FILE, FileMode.Create))
            {
                source.CopyTo(target);
            }
            this.AdImageFileName = AD_FILE;
            this.ImageOK = true;
            this.Uri = "http://localhost/";
            this.Status = "success";
        }

        public void Dispose()
        {
        }
    }
}
