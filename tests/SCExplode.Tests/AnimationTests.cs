/*
 * Drives the add-in's playback and recording commands through the test harness, then checks the
 * configuration reached, the cover's placement on the way and which commands are enabled
 * afterwards. Each test opens a fresh host, and Open(selected) builds three configurations with
 * the cover at z 60, 110 and 160 and shows one of them. AssertAt checks both the add-in's current
 * configuration and the cover's placement. Play waits until the animation has ended, while Run
 * returns after one message pump, so tests using Run check jumps that must be finished when the
 * command returns, or act on an animation still running. Recording tests answer the options dialog
 * through Harness.Dialogs and read back the text file the capture device writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SpaceClaim.Api.V13;
using SpaceClaim.Api.V13.Geometry;
using Xunit;
using Application = System.Windows.Forms.Application;

namespace SCExplode.Tests
{
    // Playback between three configurations: the cover is lifted by 50 twice.
    public class AnimationTests
    {
        static void Open(int selected)
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50", "move Cover 0 0 50");
            Harness.Select(selected);
        }

        /// <summary>
        /// Near compares the first three rows of both matrices to six decimals, so the cover must
        /// sit at (0, 0, coverZ) with no rotation at all.
        /// </summary>
        static void AssertAt(int config, double coverZ)
        {
            Assert.Equal(config, SCEGlobalClass.SCEAssembly.CurrentConfig);
            Harness.Near(Matrix.CreateTranslation(Vector.Create(0, 0, coverZ)), Harness.Component("Cover").Placement);
        }

        [Fact]
        public void WithNoConfigurationEveryPlaybackCommandIsDisabled()
        {
            Harness.Open();
            // Start runs without adding any configuration, so the add-in is loaded but its list is
            // empty.
            Harness.Start();
            foreach (string command in new[] { "PlayFCommand", "StepFCommand", "PlayFFCommand", "PlayBCommand", "StepBCommand",
                "PlayBBCommand", "StopAnimationCommand", "RecordAnimationCommand" })
                Assert.False(Harness.Enabled(command));
        }

        [Fact]
        public void PlayForwardPassesEveryStepAndHighlightsTheMovedBodies()
        {
            Open(0);
            List<double> heights = new List<double>();
            // Records the cover's height at each write block; 85 and 135 are the midpoints of the
            // two 50-unit lifts (60 + 25, 110 + 25), so finding them shows the frames between
            // configurations were shown, not only the end points.
            WriteBlock.Executed += delegate { heights.Add(Harness.Component("Cover").Placement.Translation.Z); };
            Harness.Play("PlayFCommand");
            AssertAt(2, 160);
            Assert.Contains(85, heights);
            Assert.Contains(135, heights);
            // Playback highlights what moved: the selection holds only the cover's first body, not
            // the cover component itself.
            Assert.Equal(new object[] { Harness.Component("Cover").Content.Bodies[0] }, Window.ActiveWindow.ActiveContext.Selection);
            // At the last configuration there is nothing left to play forward, while playing
            // backward becomes possible.
            Assert.False(Harness.Enabled("PlayFCommand"));
            Assert.True(Harness.Enabled("PlayBCommand"));
        }

        [Fact]
        public void PlayBackwardReturnsToTheFirstConfiguration()
        {
            Open(2);
            Harness.Play("PlayBCommand");
            AssertAt(0, 60);
            // At the first configuration the enabled states are the mirror of those after forward
            // playback.
            Assert.True(Harness.Enabled("PlayFCommand"));
            Assert.False(Harness.Enabled("PlayBCommand"));
        }

        [Fact]
        public void StepForwardStopsAtTheNextConfiguration()
        {
            Open(0);
            Harness.Play("StepFCommand");
            AssertAt(1, 110);
        }

        [Fact]
        public void StepBackwardStopsAtThePreviousConfiguration()
        {
            Open(2);
            Harness.Play("StepBCommand");
            AssertAt(1, 110);
        }

        [Fact]
        public void FirstShowsTheFirstConfiguration()
        {
            Open(2);
            // Run, not Play: the jump must already be finished when the command returns, with no
            // animation to wait for.
            Harness.Run("PlayBBCommand");
            AssertAt(0, 60);
            Assert.Equal(0, Harness.Panel<ListBox>("listBoxConfigs").SelectedIndex);
        }

        [Fact]
        public void LastShowsTheLastConfiguration()
        {
            Open(0);
            Harness.Run("PlayFFCommand");
            AssertAt(2, 160);
            // The list selection must hold exactly the last configuration object, not merely the
            // right index.
            Assert.Equal(new object[] { SCEGlobalClass.SCEAssembly.ConfigsList[2] }, Harness.Panel<ListBox>("listBoxConfigs").SelectedItems.Cast<object>());
        }

        [Fact]
        public void StopHaltsTheAnimation()
        {
            Open(0);
            // Run starts the animation without waiting for it, so Stop can be tried while it is
            // under way.
            Harness.Run("PlayFCommand");
            Assert.True(Harness.Enabled("StopAnimationCommand"));
            // Pumps messages for at most ten seconds until the cover has left its starting height
            // of 60.
            for (DateTime end = DateTime.Now.AddSeconds(10); Harness.Component("Cover").Placement.Translation.Z == 60 && DateTime.Now < end; Thread.Sleep(5))
                Application.DoEvents();
            Harness.Run("StopAnimationCommand");
            double height = Harness.Component("Cover").Placement.Translation.Z;
            // Another 300 ms of pumping must leave the cover where Stop found it, and a height
            // from 61 to 109 shows it stopped inside the first lift, short of the second
            // configuration at 110.
            for (DateTime end = DateTime.Now.AddMilliseconds(300); DateTime.Now < end; Thread.Sleep(5)) Application.DoEvents();
            Assert.InRange(height, 61, 109);
            Assert.Equal(height, Harness.Component("Cover").Placement.Translation.Z);
            Assert.False(SCEGlobalClass.SCEAssembly.IsAnimating);
            Assert.False(Harness.Enabled("StopAnimationCommand"));
        }

        /// <summary>
        /// Answers the record options dialog: the first text box gets the path, the combo box that
        /// lists the animation type is set to it, the codec combo box takes its first entry, and OK
        /// is clicked.
        /// </summary>
        static Action<Form> RecordOptions(string path, AnimationType type)
        {
            return form =>
            {
                Harness.Find<TextBox>(form).Text = path;
                Harness.Find<ComboBox>(form, c => c.Items.Contains(type)).SelectedItem = type;
                // The first codec the capture stub lists is Motion JPEG, which is why the video
                // header is expected to read codec=MJPG.
                Harness.Find<ComboBox>(form, c => c.Items[0] is VideoCodec).SelectedIndex = 0;
                Harness.Find<Button>(form, b => b.Text == "OK").PerformClick();
            };
        }

        /// <summary>
        /// A single transition of 11 frames, from z 60 to 110: a one-way type records 11 frames and
        /// a round trip 22, and the configuration reached is the one the type ends on.
        /// </summary>
        [Theory]
        [InlineData("FirstLast", 11, 1, 110)]
        [InlineData("LastFirst", 11, 0, 60)]
        [InlineData("FirstLastFirst", 22, 0, 60)]
        [InlineData("LastFirstLast", 22, 1, 110)]
        public void RecordWritesTheVideoOfEachAnimationType(string type, int frames, int config, double coverZ)
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50");
            string video = Path.GetTempFileName();
            bool checkedWhileRecording = false;
            // Notes whether the record command showed as checked during any write block of the
            // recording.
            WriteBlock.Executed += delegate { checkedWhileRecording |= Command.GetCommand("SCExplode.RecordAnimationCommand").IsChecked; };
            // The options dialog is recorded by its title and answered by RecordOptions; the
            // completion message after it is closed by Dialogs' default answer.
            Assert.Equal(new[] { "SCExplode - Record Animation", "Recording Complete" },
                Harness.Dialogs(() => Harness.Play("RecordAnimationCommand"), RecordOptions(video, (AnimationType)Enum.Parse(typeof(AnimationType), type))));
            string[] lines = File.ReadAllLines(video);
            Assert.StartsWith("video capture=Window codec=MJPG depth=Bits32", lines[0]);
            // Counts the capture lines whose task is SCExplode.ShowMovingComponent, one for each
            // shown frame.
            Assert.Equal(frames, lines.Count(l => l.Contains("SCExplode.ShowMovingComponent")));
            Assert.StartsWith("end", lines.Last());
            Assert.True(checkedWhileRecording);
            Assert.False(Command.GetCommand("SCExplode.RecordAnimationCommand").IsChecked);
            AssertAt(config, coverZ);
        }

        [Fact]
        public void RecordOptionsWithNoFilePathAreRefused()
        {
            Harness.Open();
            Harness.Configs("move Cover 0 0 50");
            // After the empty path is refused, the options dialog opens again; only one answer is
            // given, so Dialogs closes this second dialog, and nothing may be animating
            // afterwards.
            Assert.Equal(new[] { "SCExplode - Record Animation", "Choose a file for the video", "SCExplode - Record Animation" },
                Harness.Dialogs(() => Harness.Run("RecordAnimationCommand"), RecordOptions("", AnimationType.FirstLast)));
            Assert.False(SCEGlobalClass.SCEAssembly.IsAnimating);
            Assert.True(Harness.Enabled("RecordAnimationCommand"));
        }
    }
}
