using System.IO;
using System.Text;
using System.Threading;
using Define.MacroWriter;
using Define.ModbusMaster;
using Stubs;
using Xunit;

namespace WorkBench.Tests
{
    [Collection("TcpRtuWrap")]
    public class MacroWriterTests
    {
        /// <summary>
        /// Writes the text to a new file with a random name in the temp folder; each caller deletes
        /// it in its finally block.
        /// </summary>
        static string WriteCmp(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cmp");
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void MacroFileIsWrittenToTheDevice()
        {
            // File addresses are one-based: 32769 lands at register 32768 and 16821 at text 16820.
            // The value 70000 is too big for one register and is split over two, as asserted
            // below.
            string path = WriteCmp("Codegen: 5\n// Macro Code\n32769: 1,2,3\n16821: \"TEST\"\n" +
                                   "// Macro memory table\n4097: -2\n1: 70000\n");
            ModbusDevice device = new ModbusDevice();
            byte[] id = Encoding.ASCII.GetBytes("Zen16\0\0\0");
            ushort[] idRegs = new ushort[4];
            // Packs the ID text two ASCII bytes per register, high byte first, so "Ze" becomes
            // ('Z' << 8) | 'e'.
            for (int i = 0; i < 4; i++)
                idRegs[i] = (ushort)((id[2 * i] << 8) | id[2 * i + 1]);
            device.texts[16564] = idRegs;   // a text register: one string at its address
            // The writer's workers report on the thread pool: there is no message loop here.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                MacroWriter writer = new MacroWriter();
                ManualResetEvent done = new ManualResetEvent(false);
                bool completed = false;
                writer.Completed += (s, e) => { completed = e.value; done.Set(); };
                writer.ErrorEvent += (s, e) => done.Set();

                Assert.True(writer.OpenConnection_TCP("127.0.0.1", device.Start(0), 1, 1000));
                ERRORS error = ERRORS.NULL;
                Assert.True(writer.ValidateCodegen(path, ref error));
                writer.WriteMacro(path, true);
                // Either event releases the wait, and 20 s bounds a hung write; completed then
                // tells which of the two fired.
                Assert.True(done.WaitOne(20000));
                writer.CloseConnection();

                Assert.True(completed);
                Assert.Equal(new ushort[] { 1, 2, 3 }, new[] { device.registers[32768], device.registers[32769], device.registers[32770] });
                Assert.Equal(('T' << 8) | 'E', device.texts[16820][0]);
                // -2 written to a 16-bit register reads back as its two's complement, 65534.
                Assert.Equal(65534, device.registers[4096]);
                // 70000 is 0x11170: the low word 0x1170 goes first and the high word 1 after it.
                Assert.Equal(new ushort[] { 0x1170, 1 }, new[] { device.registers[0], device.registers[1] });
                Assert.Equal(2, device.registers[8436]);   // modal byte: bit 1 set, bit 4 cleared after the writes
            }
            finally
            {
                device.Stop();
                File.Delete(path);
            }
        }

        [Fact]
        public void UnreadableMacroFilesGiveTheirError()
        {
            string path = WriteCmp("no codegen here\n");
            try
            {
                ERRORS error = ERRORS.NoError;
                // A file without a codegen line gives -1, and the error is set to the one whose
                // message is the loading error.
                Assert.Equal(-1, MacroWriter.GetCodegen(path, ref error));
                Assert.Equal("Error loading file", MacroWriter.GetErrorMessage(error));

                MacroWriter writer = new MacroWriter();
                ERRORS raised = ERRORS.NULL;
                writer.ErrorEvent += (s, e) => raised = e.value;
                // No connection is opened in this case; a path that doesn't exist must raise
                // ErrorEvent with LOADING_FILE.
                writer.WriteMacro(path + ".missing", false);
                Assert.Equal(ERRORS.LOADING_FILE, raised);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void AValueThatIsNoNumberEndsTheWriteWithAParsingError()
        {
            // The second value of the list, x, is not a number.
            string path = WriteCmp("Codegen: 5\n// Macro Code\n32769: 1,x,3\n");
            ModbusDevice device = new ModbusDevice();
            // The same ID text as in the first test, built directly from character pairs.
            device.texts[16564] = new ushort[] { ('Z' << 8) | 'e', ('n' << 8) | '1', ('6' << 8), 0 };
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                MacroWriter writer = new MacroWriter();
                ManualResetEvent done = new ManualResetEvent(false);
                ERRORS raised = ERRORS.NULL;
                writer.Completed += (s, e) => done.Set();
                writer.ErrorEvent += (s, e) => { raised = e.value; done.Set(); };

                Assert.True(writer.OpenConnection_TCP("127.0.0.1", device.Start(0), 1, 1000));
                // Only ErrorEvent records a code, so raised still being NULL would mean the write
                // completed instead.
                writer.WriteMacro(path, true);
                Assert.True(done.WaitOne(20000));
                writer.CloseConnection();
                Assert.Equal(ERRORS.PARSING_FILE, raised);
            }
            finally
            {
                device.Stop();
                File.Delete(path);
            }
        }
    }
}
