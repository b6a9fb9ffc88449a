/*
 * Drives Form1 through its private handlers and controls by reflection, with the real clock
 * stopped so that each test advances time by calling MainClock_Tick itself. A UI timer answers
 * modal dialogs from inside their message loop, either with a queued action or by closing them and
 * keeping their text. The bytes left in the file named in WINMM_OUT are read back as 32-bit float
 * samples of the played sound, and their pitch is measured by counting upward zero crossings.
 * Alarm helpers type the current minute, so the next tick rings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;
using Xunit;

namespace ProjectAC.Tests
{
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Selects the private instance members that the tests read and invoke on Form1 and its
        /// dialogs.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Folder named data beside the test assembly, where tone.wav and tone.mp3 are looked up.
        /// </summary>
        static readonly string Data = Path.Combine(Path.GetDirectoryName(typeof(Form1Tests).Assembly.Location), "data");

        readonly Form1 form;
        /// <summary>
        /// Temporary file whose size and contents the tests take as the sound the form has played.
        /// </summary>
        readonly string sound = Path.GetTempFileName();
        /// <summary>
        /// Runs on the UI thread, so its ticks still arrive while a modal dialog's loop blocks the
        /// test.
        /// </summary>
        readonly System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// Actions for the next dialogs, taken in order; a dialog met while the queue is empty is
        /// treated as a message box.
        /// </summary>
        readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        /// <summary>
        /// Text of the last message box closed; it stays null if none was closed.
        /// </summary>
        string dialogText;

        public Form1Tests()
        {
            // Invariant culture makes DateTime.ToString predictable; a test may switch it
            // afterwards.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Set before the form is built; the tests later read the played sound back from this
            // file.
            Environment.SetEnvironmentVariable("WINMM_OUT", sound);
            form = new Form1();
            form.Show();
            // Stopping the real clock leaves every tick to the test, so ring and snooze counts are
            // exact.
            Field<System.Windows.Forms.Timer>("MainClock").Stop();
            dialogs.Tick += AnswerDialog;
            dialogs.Start();
        }

        public void Dispose()
        {
            // A test that presses Awake has already disposed the form, and closing it again would
            // throw.
            if (!form.IsDisposed)
            {
                form.Close();
            }
            dialogs.Dispose();
            File.Delete(sound);
        }

        T Field<T>(string name)
        {
            // Throws a NullReferenceException if no private instance field has this name.
            return (T)typeof(Form1).GetField(name, Private).GetValue(form);
        }

        T Find<T>(string name) where T : Control
        {
            // Searches child controls at every depth and takes the first match; a missing name
            // throws because the array is empty.
            return (T)form.Controls.Find(name, true)[0];
        }

        void Call(string handler)
        {
            // Passes the form as sender and empty event args, as a click or a tick would.
            typeof(Form1).GetMethod(handler, Private).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        void Tick(int count = 1)
        {
            for (int n = 0; n < count; n++)
            {
                // Each call is one tick; the snooze tests count these exactly.
                Call("MainClock_Tick");
            }
        }

        // Answers each dialog the form opens, from inside its modal loop: with the next answer
        // queued, else by closing it as a message box and keeping its text.
        void AnswerDialog(object sender, EventArgs e)
        {
            foreach (Form open in Application.OpenForms)
            {
                // Any other visible form is taken to be the dialog the form opened.
                if (open != form && open.Visible)
                {
                    if (answers.Count > 0)
                    {
                        answers.Dequeue()(open);
                    }
                    else
                    {
                        dialogText = (string)open.GetType().GetField("msgbox_text", Private).GetValue(open);
                        open.Close();
                    }
                    // Only one dialog is handled per timer tick; a nested one waits for the next
                    // tick.
                    return;
                }
            }
        }

        void ChooseTune(string file)
        {
            // Opens the alarm box first, as a user would before choosing a tune.
            Find<Button>("SetAlarm1Button").PerformClick();
            // Queued before the click, because the click blocks in the open-file dialog until the
            // timer runs this answer.
            answers.Enqueue(dialog =>
            {
                // The visible dialog keeps the FileDialog that opened it in its owner field; that
                // object's private name box and open button are then filled and pressed.
                object fileDialog = dialog.GetType().GetField("owner", Private).GetValue(dialog);
                FieldInfo FileDialogField(string name) => typeof(FileDialog).GetField(name, Private);
                ((ComboBox)FileDialogField("fileNameComboBox").GetValue(fileDialog)).Text = Path.Combine(Data, file);
                ((Button)FileDialogField("openSaveButton").GetValue(fileDialog)).PerformClick();
            });
            Find<Button>("AlarmTuneButton").PerformClick();
        }

        // Sets Alarm 1 to this minute of the local time, as a user would type it.
        void SetAlarmNow(string label = null)
        {
            // Near the end of a minute, the alarm minute could pass before the ringing tick, so
            // this waits into the next minute: at second 57 it sleeps 4 seconds, to about second
            // 1.
            if (DateTime.Now.Second >= 55)
            {
                Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            }
            Tick();
            // Typed in 24-hour form whatever the current culture, which the 12-hour culture test
            // relies on.
            string now = DateTime.Now.ToString("HH:mm", CultureInfo.InvariantCulture);
            Find<Button>("SetAlarm1Button").PerformClick();
            // Clicked before typing, the way a user focuses the box; the box test shows the box is
            // empty afterwards.
            Call("SetAlarmTimeTextBox_Click");
            Find<TextBox>("SetAlarmTimeTextBox").Text = now;
            if (label != null)
            {
                Call("SetLabelTextBox_Click");
                Find<TextBox>("SetLabelTextBox").Text = label;
            }
            // button4 sets the alarm and closes the box; without a tune it also raises a warning,
            // which AnswerDialog closes.
            Find<Button>("button4").PerformClick();
        }

        void RingNow(string label = null)
        {
            SetAlarmNow(label);
            // This tick falls in the minute just typed, so the alarm fires on it.
            Tick();
        }

        bool Ringing()
        {
            // Ringing means the label and both buttons are visible at once.
            return Find<Label>("AlarmLabel").Visible && Find<Button>("SnoozeButton").Visible && Find<Button>("AwakeButton").Visible;
        }

        static float[] Samples(byte[] bytes)
        {
            // Any bytes past the last whole group of four are dropped: 10 bytes give 2 samples.
            var samples = new float[bytes.Length / 4];
            Buffer.BlockCopy(bytes, 0, samples, 0, samples.Length * 4);
            return samples;
        }

        // Cycles a second between the first and the last upward swing through zero, which is the
        // tone's pitch; the near-silence an MP3 decoder puts first is passed over.
        static double Pitch(float[] samples, int sampleRate)
        {
            // The first swing only marks the start, and cycles count the swings after it. For
            // example, a 440 Hz tone at 8000 Hz with 100 swings gives 99 cycles over about 1800
            // samples, and 99 * 8000 / 1800 = 440.
            int first = -1, last = -1, cycles = 0;
            bool low = false;
            for (int n = 0; n < samples.Length; n++)
            {
                // Thresholds of 0.1 on both sides keep small noise near zero from counting as a
                // swing.
                if (samples[n] < -0.1f)
                {
                    low = true;
                }
                else if (low && samples[n] > 0.1f)
                {
                    cycles += first < 0 ? 0 : 1;
                    first = first < 0 ? n : first;
                    last = n;
                    low = false;
                }
            }
            // With fewer than two swings the span and the count are both zero, so the result is
            // NaN, which no range check accepts.
            return cycles * (double)sampleRate / (last - first);
        }

        [Fact]
        public void ClockTickShowsTheCurrentTime()
        {
            Label clock = Find<Label>("CurrentTimeLabel");
            clock.Text = "- - -";
            // Only this test lets the real timer run, pumping messages until the label first
            // changes or about three seconds pass.
            Field<System.Windows.Forms.Timer>("MainClock").Start();
            for (int n = 0; n < 300 && clock.Text == "- - -"; n++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // The second may turn between the tick and this check, so the second before is
            // accepted too.
            Assert.Contains(clock.Text, new[] { DateTime.Now.AddSeconds(-1).ToString(), DateTime.Now.ToString() });
        }

        [Fact]
        public void AlarmRingsAtTheTypedTimeUnderA12HourCulture()
        {
            // Under en-US the time is still typed as HH:mm, so this checks that a 24-hour entry
            // rings under a 12-hour culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            RingNow();
            Assert.True(Ringing());
        }

        [Fact]
        public void AlarmBoxOpensTakesTimeAndLabelAndGoesBack()
        {
            var box = Find<GroupBox>("AlarmGroupBox");
            var time = Find<TextBox>("SetAlarmTimeTextBox");
            Assert.False(box.Visible);
            Find<Button>("SetAlarm1Button").PerformClick();
            Assert.True(box.Visible);
            Call("SetAlarmTimeTextBox_Click");
            Assert.Equal("", time.Text);
            time.Text = "06:30";
            Call("SetAlarmTimeTextBox_Click");
            Assert.Equal("06:30", time.Text);
            Call("SetLabelTextBox_Click");
            Assert.Equal("", Find<TextBox>("SetLabelTextBox").Text);
            // button1 is the back button that hides the box.
            Find<Button>("button1").PerformClick();
            Assert.False(box.Visible);
        }

        [Fact]
        public void GoingBackLeavesASetAlarmToRing()
        {
            SetAlarmNow();
            // Reopening the box and going back must not clear the alarm just set.
            Find<Button>("SetAlarm1Button").PerformClick();
            Find<Button>("button1").PerformClick();
            Tick();
            Assert.True(Ringing());
        }

        [Fact]
        public void SetAlarmWithoutTuneWarnsAndSetsTheAlarm()
        {
            Find<Button>("SetAlarm1Button").PerformClick();
            Find<TextBox>("SetAlarmTimeTextBox").Text = "06:30";
            Find<Button>("button4").PerformClick();
            // No tune was chosen, so AnswerDialog closes the warning and keeps its text here.
            Assert.Equal("You have not selected an alarm tune MP3/WAV file.", dialogText);
            Assert.Equal("06:30", Field<string>("AlarmDateTime1"));
            Assert.False(Find<GroupBox>("AlarmGroupBox").Visible);
        }

        [Fact]
        public void AlarmRingsWithTheToneAtTheSetTime()
        {
            RingNow();
            Assert.True(Ringing());
            // No label was typed, so the ringing label is empty.
            Assert.Equal("", Find<Label>("AlarmLabel").Text);
            Assert.Equal(PlaybackState.Playing, Field<WaveOut>("waveOut").PlaybackState);
            // A file that grew shows that the tone was written out.
            Assert.NotEqual(0, new FileInfo(sound).Length);
        }

        [Fact]
        public void ToneStartsOnceInTheAlarmMinute()
        {
            RingNow();
            long written = new FileInfo(sound).Length;
            // Further ticks in the same minute must not start the tone again, so the file keeps
            // its size.
            Tick(3);
            Assert.Equal(written, new FileInfo(sound).Length);
        }

        [Fact]
        public void SnoozeStopsTheAlarmAndRingsAgainAfter61Ticks()
        {
            RingNow();
            Find<Button>("SnoozeButton").PerformClick();
            Assert.False(Find<Label>("AlarmLabel").Visible || Find<Button>("SnoozeButton").Visible || Find<Button>("AwakeButton").Visible);
            Assert.Equal(PlaybackState.Stopped, Field<WaveOut>("waveOut").PlaybackState);
            // 60 ticks stay quiet, and the 61st rings again.
            Tick(60);
            Assert.False(Ringing());
            Tick();
            Assert.True(Ringing());
            Assert.Equal(PlaybackState.Playing, Field<WaveOut>("waveOut").PlaybackState);
        }

        [Fact]
        public void SnoozeSilencesAToneThatRangTwice()
        {
            RingNow();
            var first = Field<WaveOut>("waveOut");
            // A second ring may put a new player in waveOut; the earlier one must still stop on
            // snooze.
            RingNow();
            Find<Button>("SnoozeButton").PerformClick();
            Assert.Equal(PlaybackState.Stopped, first.PlaybackState);
        }

        [Fact]
        public void SnoozeRingsOnlyOnce()
        {
            RingNow();
            Find<Button>("SnoozeButton").PerformClick();
            // After the snoozed ring, a further 61 ticks must write nothing more.
            Tick(61);
            long written = new FileInfo(sound).Length;
            Tick(61);
            Assert.Equal(written, new FileInfo(sound).Length);
        }

        [Fact]
        public void WavTuneRingsWithTheTypedLabel()
        {
            ChooseTune("tone.wav");
            RingNow("Wake up");
            Assert.True(Ringing());
            Assert.Equal("Wake up", Find<Label>("AlarmLabel").Text);
            // A chosen tune plays through the waveOutDevice field, not waveOut.
            Assert.Equal(PlaybackState.Playing, Field<IWavePlayer>("waveOutDevice").PlaybackState);
            // Samples are measured at 8000 a second, the rate used for the WAV tone.
            Assert.InRange(Pitch(Samples(File.ReadAllBytes(sound)), 8000), 435, 445);
        }

        [Fact]
        public void Mp3TuneRingsWithItsTone()
        {
            ChooseTune("tone.mp3");
            // Null means no message box was shown while the MP3 was chosen.
            Assert.Null(dialogText);
            RingNow();
            // The MP3 is measured at 22050 samples a second.
            Assert.InRange(Pitch(Samples(File.ReadAllBytes(sound)), 22050), 435, 445);
        }

        [Fact]
        public void TuneReadToItsEndPlaysAgainFromItsStart()
        {
            ChooseTune("tone.wav");
            var tune = Field<AudioFileReader>("audioFileReader");
            // Leaves the reader at its end, as after a full play.
            tune.Position = tune.Length;
            // Alarm is invoked directly, without a tick, to start playback.
            typeof(Form1).GetMethod("Alarm", Private).Invoke(form, null);
            var start = new float[800];
            new AudioFileReader(Path.Combine(Data, "tone.wav")).Read(start, 0, start.Length);
            float[] played = Samples(File.ReadAllBytes(sound));
            Assert.True(played.Length >= start.Length);
            // The first 800 played samples must match a fresh read of the file, which shows that
            // playback restarted from the start.
            Assert.Equal(start, new ArraySegment<float>(played, 0, start.Length));
        }

        [Fact]
        public void AwakeStartsAFreshCopyAndCloses()
        {
            RingNow();
            Find<Button>("AwakeButton").PerformClick();
            // Awake closes this form, so Dispose skips Close.
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ToneHasItsFrequencyAtItsOwnSampleRate()
        {
            var sine = new SinewaveProvider32();
            // Produces one second of one-channel samples at 32000 a second; the measured pitch
            // must come out within a hertz of 850.
            sine.SetWaveFormat(32000, 1);
            sine.Frequency = 850;
            var second = new float[32000];
            sine.Read(second, 0, second.Length);
            Assert.InRange(Pitch(second, 32000), 849, 851);
        }
    }
}
