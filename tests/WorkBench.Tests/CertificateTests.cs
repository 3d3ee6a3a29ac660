/*
 * Checks the configuration certificate that ConfigCert builds from whatever Device sits in
 * Statix.device, using simulation configs. One path writes an HTML certificate and its PDF under
 * the app data folder. The other path exports a CSV to the temp folder through the shared
 * ExportCSV helper, and the test then looks for quoted "key","value" pairs in the text.
 */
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
            // Deleting the folder from an earlier run lets Single() further down find exactly this
            // run's HTML file. It throws on zero or several files.
            string folder = Statix.appDataDir.Replace('\\', '/') + "config-cert/";
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);

            // The PDF is opened with the desktop's viewer at the end; a machine without one still makes the certificate.
            Assert.True(new ConfigCert().ViewPDF(new CertificateDetails(), null));

            string htmlPath = Directory.GetFiles(folder, "*.html").Single();
            string html = File.ReadAllText(htmlPath);
            Assert.Contains("<h1>Configuration Certificate</h1>", html);
            Assert.Contains("<td class=\"key\">Serial Number</td>", html);
            // Every input channel of the simulated ZEN_16 must get its own heading.
            Assert.All(device.listIMdata, im => Assert.Contains("<h3>Input " + im.channel + "</h3>", html));
            // The PDF is expected beside the HTML under the same name. A non-zero length shows the
            // conversion wrote something.
            Assert.True(new FileInfo(Path.ChangeExtension(htmlPath, ".pdf")).Length > 0);
        }

        /// <summary>
        /// ConfigCert takes no device argument, so the device must be placed in Statix.device
        /// first. The fixed temp path is overwritten on each call.
        /// </summary>
        static string ExportCSV(Device device)
        {
            Statix.device = device;
            string csvPath = Path.Combine(Path.GetTempPath(), "config-cert.csv");
            Assert.True(new ConfigCert().ExportCSV(csvPath));
            return File.ReadAllText(csvPath);
        }

        [Fact]
        public void TheCsvOfAMerlinWithAVoltageOutputGivesTheOutputInVolts()
        {
            Device device = new Device(DeviceType.MERLIN);
            device.AssignSimulationConfig();
            // The hardware's output type and the first channel's mode are both set to 0-10 V. The
            // CSV is then expected to show the mode's label and a unit ending in " V output".
            device.merlinSentryHardware.aoType = AOMode.V_0to10;
            device.listIMdata[0].outputMode = AOMode.V_0to10;

            string csv = ExportCSV(device);
            Assert.Contains("\"Output Mode\",\"0-10V\"", csv);
            Assert.Contains(" V output\"", csv);
        }

        [Fact]
        public void ATotalizerOnADigitalInputOfAZenWithFourInputsGivesThatInputsUnits()
        {
            Device device = new Device(DeviceType.ZEN_16);
            device.AssignSimulationConfig();
            // Only the first four channels are kept, giving the four-input layout the test name
            // refers to.
            device.listIMdata.RemoveRange(4, device.listIMdata.Count - 4);
            device.listDIdata[0].engUnits.value = "pulses";
            device.listTotData[0].inputSource = 525;    // digital input 1

            Assert.Contains("\"Input Units\",\"pulses\"", ExportCSV(device));
        }
    }
}
