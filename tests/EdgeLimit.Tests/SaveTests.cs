using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;
using ZenviNo;

namespace EdgeLimitTests
{
    public class SaveTests
    {
        [Fact]
        public void ReloadedModuleKeepsItsSettingsStepsAndVerdict()
        {
            // A thin spur reaches across the border; the erosion step removes it.
            HalconDotNet.HImage image = Host.Draw(new Rectangle(150, 40, 60, 40), new Rectangle(210, 58, 51, 2));
            Host host = Host.Join(image);
            host.module.maxThreshold = 200;
            host.module.L_prePorcessing.Add(new ItemType("区域腐蚀", "区域腐蚀1", new Erosion { ElementSize = 2.5 }));
            Assert.Equal("OK", host.Run());

            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, host.module);
            // Rewind before reading back, since serializing leaves the stream at its end.
            stream.Position = 0;
            EdgeLimit copy = (EdgeLimit)new BinaryFormatter().Deserialize(stream);
            // The copy runs on the same image, so a matching verdict shows its erosion step came
            // through.
            Assert.Equal("OK", Host.Join(image, null, copy).Run());
            Assert.Equal((200, "区域腐蚀1", 2.5), (copy.maxThreshold, copy.L_prePorcessing[0].itemName, ((Erosion)copy.L_prePorcessing[0].item).ElementSize));
        }
    }
}
