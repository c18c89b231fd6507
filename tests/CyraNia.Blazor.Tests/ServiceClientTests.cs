using CyraNia.Blazor.Utilities.Reflection;
using CyraNia.Blazor.Utilities.Services;
using Xunit;

namespace CyraNia.Tests.Blazor
{
    public class ServiceClientTests
    {
        [Fact]
        public void ChunkStringSplitsAndNumbersChunks()
        {
            var chunks = ServiceClient.ChunkString("abcdefghij", 4);

            Assert.Equal(new[] { "abcd", "efgh", "ij" }, chunks.Select(c => c.Value));
            Assert.Equal(new[] { 0, 1, 2 }, chunks.Select(c => c.Offset));
            Assert.Equal(new[] { 4, 4, 2 }, chunks.Select(c => c.Length));
            Assert.All(chunks, c => Assert.Equal(3, c.TotalChunks));
            Assert.All(chunks, c => Assert.Equal(10, c.TotalLength));
            Assert.Single(chunks.Select(c => c.ID).Distinct());
        }

        public class Page { public int Number { get; set; } }

        public class PageModel { public int Number { get; set; } }

        public class Document { public List<Page> Pages { get; set; } }

        public class DocumentModel { public List<PageModel> Pages { get; set; } }

        [Fact]
        public void CopyOntoAnExistingObjectFillsItsNullCollection()
        {
            var source = new Document { Pages = new List<Page> { new Page { Number = 3 } } };
            var target = new DocumentModel();
            source.Copy(target);

            Assert.Equal(3, Assert.Single(target.Pages).Number);
        }
    }
}
