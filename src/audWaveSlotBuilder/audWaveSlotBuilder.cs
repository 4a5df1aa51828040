/*
 * Checks that the platform's wave slots fit in its wave memory and writes them to the first output
 * file, reading the slot definitions and composed bank from the first two input files. Program
 * reports any failure by printing the message and setting exit code -1.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using audAssetPostBuilderCommon;
using rage;

namespace audWaveSlotBuilder
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                new audWaveSlotBuilder(args).Run();
            }
            catch (Exception e)
            {
                Console.Out.WriteLine(e.Message);
                // The exception is swallowed here, so a nonzero exit code is the only failure
                // signal to the calling process.
                Environment.ExitCode = -1;
            }
        }
    }

    public class audWaveSlotBuilder : PostBuildBase
    {
        public audWaveSlotBuilder(string[] args)
            : base(args)
        {
        }

        public override void Run()
        {
            audProjectSettings projectSettings = new audProjectSettings(ProjectSettingsPath);
            // This must precede GetCurrentPlatform below, which supplies the memory limit.
            projectSettings.SetCurrentPlatformByTag(Platform);

            XDocument waveSlotsDoc = XDocument.Load(InputFiles[0]);
            XDocument composedBankDoc = XDocument.Load(InputFiles[1]);
            WaveSlotSettings waveSlotSettings = new WaveSlotSettings(composedBankDoc, waveSlotsDoc, projectSettings);

            int totalWaveMemory = waveSlotSettings.Slots.Sum(waveSlot => waveSlot.Size);

            // The check is strictly greater, so slots of 300 and 200 against a 500 limit pass.
            if(totalWaveMemory > projectSettings.GetCurrentPlatform().MaxWaveMemory)
            {
                throw new Exception(
                    String.Format("Wave memory limit exceeded! Memory limit: {0} Memory used {1}",
                        projectSettings.GetCurrentPlatform().MaxWaveMemory, totalWaveMemory));
            }

            XElement outputWaveSlotsElem = new XElement("WaveSlots");

            foreach (WaveSlot slot in waveSlotSettings.Slots)
            {
                slot.SerializeAsWaveSlotObject(outputWaveSlotsElem);
            }

            new XDocument(outputWaveSlotsElem).Save(OutputFiles[0]);
        }
    }
}
