/*
 * Xunit tests that drive the JSON converter, file accessor and parser through real files. Each
 * test instance shares one temp file, which the tests overwrite and Dispose deletes, and one path
 * that never exists, used to check the missing-file behaviour.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Xunit;

namespace CrossCuttingServicesLegacy.Tests
{
    public class Person
    {
        public string Name { get; set; }
        public int Age { get; set; }
    }

    /// <summary>
    /// Each test gets its own temp file, deleted afterwards; the classes are wired as a caller wires them.
    /// </summary>
    public class CrossCuttingServicesTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file on disk, which is why Dispose must delete it.
        /// </summary>
        private readonly string tempFile = Path.GetTempFileName();
        /// <summary>
        /// A fresh Guid name keeps this path absent; it is never created, so Dispose leaves it
        /// alone.
        /// </summary>
        private readonly string missingFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        private readonly JsonConverter converter = new JsonConverter();
        private readonly FileSystemAccessor accessor = new FileSystemAccessor();
        private readonly JsonFileParser parser;

        public CrossCuttingServicesTests()
        {
            this.parser = new JsonFileParser(this.converter, this.accessor);
        }

        public void Dispose()
        {
            File.Delete(this.tempFile);
        }

        [Fact]
        public void ParseJsonFromFile_ReadsFile_ReturnsNullWhenMissing_ThrowsOnMalformed()
        {
            File.WriteAllText(this.tempFile, "{\"Name\":\"Ann\",\"Age\":42}");
            var person = this.parser.ParseJsonFromFile<Person>(this.tempFile);
            Assert.Equal("Ann", person.Name);
            Assert.Equal(42, person.Age);

            // A missing file yields null here, while the accessor alone throws for the same path.
            Assert.Null(this.parser.ParseJsonFromFile<Person>(this.missingFile));

            // Truncated JSON overwrites the valid content written above.
            File.WriteAllText(this.tempFile, "{\"a\":");
            Assert.Throws<JsonConvertException>(() => this.parser.ParseJsonFromFile<Person>(this.tempFile));
        }

        [Fact]
        public void DeserializeObject_ConvertsString_WrapsNullAndMalformedInput()
        {
            var person = this.converter.DeserializeObject<Person>("{\"Name\":\"Bo\",\"Age\":7}");
            Assert.Equal("Bo", person.Name);
            Assert.Equal(7, person.Age);

            var nullInput = Assert.Throws<JsonConvertException>(() => this.converter.DeserializeObject<Person>(null));
            // The wrapper keeps the original error as InnerException, so callers can still tell a
            // null input from malformed text.
            Assert.IsAssignableFrom<ArgumentException>(nullInput.InnerException);

            var malformed = Assert.Throws<JsonConvertException>(() => this.converter.DeserializeObject<Person>("{\"Name\":"));
            Assert.IsAssignableFrom<JsonException>(malformed.InnerException);
        }

        [Fact]
        public void ReadFileContents_ReturnsWholeText_WrapsMissingFile()
        {
            // UTF8Encoding(true) writes a byte-order mark; the assertion checks it is stripped
            // while the non-ASCII character and the newline survive.
            File.WriteAllText(this.tempFile, "{\"Name\":\"café\"}\nline two", new UTF8Encoding(true));
            Assert.Equal("{\"Name\":\"café\"}\nline two", this.accessor.ReadFileContents(this.tempFile));

            var missing = Assert.Throws<FileAccessException>(() => this.accessor.ReadFileContents(this.missingFile));
            // IsType demands exactly FileNotFoundException, unlike the looser IsAssignableFrom
            // checks above.
            Assert.IsType<FileNotFoundException>(missing.InnerException);
        }
    }
}
