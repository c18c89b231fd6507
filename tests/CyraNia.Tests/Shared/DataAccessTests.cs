using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CyraNia.Shared.ImgEdit;
using MySql.Data.MySqlClient;
using Xunit;

namespace CyraNia.Tests.Shared
{
    /// <summary>
    /// Image store and load through IDataAccess. MariaDB is the server .ci/run starts (a setting
    /// of the test points at this machine); SQLite works on a file of its own.
    /// </summary>
    public class DataAccessTests
    {
        private const string MariaDb = "Server=127.0.0.1;Database=cyrania_test;Uid=cyrania;Pwd=cyrania_pw;";

        private static byte[] MakeImage()
        {
            using (Bitmap bitmap = new Bitmap(5, 3))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.SetPixel(1, 2, Color.Red);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        private static void AssertSameImage(byte[] stored, object loaded)
        {
            Assert.Equal(stored, Assert.IsType<byte[]>(loaded));
            using (Bitmap bitmap = new Bitmap(new MemoryStream((byte[])loaded)))
            {
                Assert.Equal(new Size(5, 3), bitmap.Size);
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(1, 2).ToArgb());
            }
        }

        [Fact]
        public void MySql_StoresAndLoadsAnImage()
        {
            string table = "ic_images_" + Guid.NewGuid().ToString("N");
            using (MySqlConnection connection = new MySqlConnection(MariaDb))
            {
                connection.Open();
                new MySqlCommand("CREATE TABLE " + table + " (ImageData LONGBLOB)", connection).ExecuteNonQuery();
            }
            IDataAccess access = new ICMySQLDataAccess();
            access.ConnectionString = MariaDb;
            access.SetValueScript = "INSERT INTO " + table + " (ImageData) VALUES (@LICVALUE)";
            access.GetValueScript = "SELECT ImageData FROM " + table;
            byte[] image = MakeImage();

            Assert.True(access.TestConnection());
            Assert.True(access.ExecuteSet(image));
            AssertSameImage(image, access.ExecuteGet());
            Assert.Null(access.DataAccessException);
        }

        [Fact]
        public void MySql_WrongPasswordFailsTheConnection()
        {
            IDataAccess access = new ICMySQLDataAccess();
            access.ConnectionString = MariaDb.Replace("cyrania_pw", "wrong");
            access.GetValueScript = "SELECT 1";

            Assert.False(access.TestConnection());
            Assert.Null(access.ExecuteGet());
        }

        [Fact]
        public void SQLite_StoresAndLoadsAnImage()
        {
            IDataAccess access = new ICSQLiteDataAccess();
            access.ConnectionString = NewDatabase("CREATE TABLE [IC1] ([ImageData] BLOB)");
            byte[] image = MakeImage();

            Assert.True(access.ExecuteSet(image));
            AssertSameImage(image, access.ExecuteGet());
            Assert.Null(access.DataAccessException);
        }

        [Fact]
        public void SQLite_MissingTableIsReportedAndLoadsNothing()
        {
            IDataAccess access = new ICSQLiteDataAccess();
            access.ConnectionString = NewDatabase(null);

            Assert.True(access.TestConnection());
            Assert.Null(access.ExecuteGet());
            Assert.NotNull(access.DataAccessException);
            Assert.False(access.ExecuteSet(MakeImage()));
        }

        /// <summary>
        /// A new database file, with the given table made through the product's own write path.
        /// </summary>
        private static string NewDatabase(string createTable)
        {
            string file = Path.Combine(Path.GetTempPath(), "cyrania_" + Guid.NewGuid().ToString("N") + ".db");
            string connection = "Data Source=" + file + ";Version=3;";
            if (createTable != null)
            {
                IDataAccess setup = new ICSQLiteDataAccess();
                setup.ConnectionString = connection;
                setup.SetValueScript = createTable;
                Assert.True(setup.ExecuteSet(new byte[0]));
            }
            return connection;
        }
    }
}
