using System.IO;
using System.Linq;
using Define.ProductInfo;
using WorkBench.DataClasses;
using Xunit;

namespace WorkBench.Tests
{
    public class CertificateTests
    {
        [Fact]
        public void TheCertificateOfASimulatedZenListsItsChannelsAndIsConvertedToPdf()
        {
            Device device = new Device(DeviceType.ZEN_16);
            device.AssignSimulationConfig();
            Statix.device = device;
            string folder = Statix.appDataDir.Replace('\\', '/') + "config-cert/";
            // Cleared first so that Single() below finds only the certificate this run writes. An
            // HTML file left by an earlier run would make it throw.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);

            // The PDF is opened with the desktop's viewer at the end; a machine without one still makes the certificate.
            Assert.True(new ConfigCert().ViewPDF(new CertificateDetails(), null));

            string htmlPath = Directory.GetFiles(folder, "*.html").Single();
            string html = File.ReadAllText(htmlPath);
            Assert.Contains("<h1>Configuration Certificate</h1>", html);
            Assert.Contains("<td class=\"key\">Serial Number</td>", html);
            Assert.All(device.listIMdata, im => Assert.Contains("<h3>Input " + im.channel + "</h3>", html));
            // The PDF is expected beside the HTML file under the same name.
            Assert.True(new FileInfo(Path.ChangeExtension(htmlPath, ".pdf")).Length > 0);
        }
    }
}
