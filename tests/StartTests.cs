using System.Linq;
using SilverlightHost;
using Xunit;

// Application.Current is one per process, so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SilverlightCalculator.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsZeroAndLabelsEveryKey()
        {
            App app = Program.Start();
            Assert.Equal("0", Program.Display(app));
            Assert.Equal(
                new[] { "7", "8", "9", "4", "5", "6", "1", "2", "3", "0", ".", "C", "=", "–", "+", "÷", "x", "±" },
                Program.Keys(app).Select(key => key.Text));
        }
    }
}
