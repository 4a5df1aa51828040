// Stands in for the unpublished audAssetPostBuilderCommon and rage libraries: only what audWaveSlotBuilder calls.
using System.Linq;
using System.Xml.Linq;

namespace audAssetPostBuilderCommon
{
    public abstract class PostBuildBase
    {
        protected string ProjectSettingsPath, Platform;
        protected string[] InputFiles, OutputFiles;

        protected PostBuildBase(string[] args)
        {
            ProjectSettingsPath = args[0];
            Platform = args[1];
            InputFiles = args[2].Split(',');
            OutputFiles = args[3].Split(',');
        }

        public abstract void Run();
    }
}

namespace rage
{
    public class audPlatformSetting
    {
        public int MaxWaveMemory;
    }

    public class audProjectSettings
    {
        XElement settings;
        audPlatformSetting currentPlatform;

        public audProjectSettings(string path)
        {
            settings = XElement.Load(path);
        }

        public void SetCurrentPlatformByTag(string tag)
        {
            XElement platform = settings.Elements("Platform").First(p => (string)p.Attribute("tag") == tag);
            currentPlatform = new audPlatformSetting { MaxWaveMemory = (int)platform.Attribute("maxWaveMemory") };
        }

        public audPlatformSetting GetCurrentPlatform()
        {
            return currentPlatform;
        }
    }

    public class WaveSlotSettings
    {
        public WaveSlot[] Slots;

        public WaveSlotSettings(XDocument composedBankDoc, XDocument waveSlotsDoc, audProjectSettings projectSettings)
        {
            Slots = waveSlotsDoc.Root.Elements("Slot").Select(slot => new WaveSlot
            {
                Name = (string)slot.Attribute("name"),
                Size = slot.Elements("Bank").Max(bank => (int)composedBankDoc.Root.Elements("Bank")
                    .First(b => (string)b.Attribute("name") == (string)bank.Attribute("name")).Attribute("size"))
            }).ToArray();
        }
    }

    public class WaveSlot
    {
        public string Name;
        public int Size;

        public void SerializeAsWaveSlotObject(XElement parent)
        {
            parent.Add(new XElement("WaveSlot", new XAttribute("name", Name), new XElement("Size", Size)));
        }
    }
}
