/*
 * Runs a single-alarm clock window. A one-second timer shows the local time and compares its hh:mm
 * part with the stored alarm text. On a match it plays the chosen audio file through NAudio, or an
 * 850 Hz sine tone when no file was chosen. The handlers share flags: playAlarm decides whether a
 * match or a stopped playback starts the sound, repeatAlarm makes the timer restart a finished
 * file, and tempTick schedules a snooze. To set an alarm, click Alarm 1, type the time, optionally
 * pick a tune and label, then click Set alarm.
 */
using System;
using System.Windows.Forms;
using System.Media;
using System.Globalization;

using NAudio;
using NAudio.Wave;


namespace ProjectAC
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Plays the chosen file. Alarm disposes and replaces this device on each call, so the
        /// PlaybackStopped handler is attached again to every new device.
        /// </summary>
        IWavePlayer waveOutDevice;
        AudioFileReader audioFileReader;
        /// <summary>
        /// Plays the generated sine tone when no file has been chosen, and is also replaced on each
        /// fallback play.
        /// </summary>
        WaveOut waveOut;

        AudioFileReader alarmTuneReader;

        /// <summary>
        /// Set after a file starts playing, so the timer restarts the file once the device reports
        /// it stopped. Snooze clears it.
        /// </summary>
        bool repeatAlarm;
        bool offAlarm;

        int alarmIndex = 3;
        /// <summary>
        /// Counts timer ticks through 0..60 and is the clock that snooze measures against.
        /// </summary>
        int tickIndex = 0;
        /// <summary>
        /// Tick value at which a snoozed alarm sounds again, or -1 when no snooze is pending.
        /// </summary>
        int tempTick = -1;
        /// <summary>
        /// True while the time box should be cleared by the next click on it.
        /// </summary>
        bool textFlag = true;
        /// <summary>
        /// Gates playback: the minute match plays only while it is true, and a stopped file device
        /// replays only while it is true.
        /// </summary>
        bool playAlarm = false;

        /// <summary>
        /// Alarm time as typed, compared for exact equality with the hh:mm clock text. It holds "No
        /// Alarm" until one is set.
        /// </summary>
        string AlarmDateTime1;


        #region dlls
        #endregion

        public Form1()
        {
            InitializeComponent();
            AlarmLabel.Hide();

            waveOutDevice = new WaveOut();
            waveOut = new WaveOut();

            // Only the first alarm slot can be used. The snooze and wake controls appear only
            // while an alarm sounds.
            SetAlarm3Button.Enabled = false;
            SetAlarm2Button.Enabled = false;
            SnoozeButton.Hide();
            AwakeButton.Hide();
            AlarmGroupBox.Hide();

            AlarmDateTime1 = "No Alarm";

            CurrentTimeLabel.Text = DateTime.Now.ToString();
        }

        private void MainClock_Tick(object sender, EventArgs e)
        {
            if (tickIndex < 60)
            {
                tickIndex += 1;
            }
            else
            {
                tickIndex = 0;
            }

            //Get current time
            System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
            DateTime currentDate = DateTime.UtcNow;
            string strTime = localZone.ToLocalTime(currentDate).ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

            // currentDate is UTC and strTime the local time. In the zone whose daylight name is
            // this exact text, currentDate is turned to local time too, so the hour is added only
            // while summer time is in force.
            if (localZone.DaylightName == "GMT Summer Time")
            {
                currentDate = localZone.ToLocalTime(currentDate);

                strTime = currentDate.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

            }

            // Takes the hh:mm part after the 10-character date and a space, whatever the culture.
            // For example, "dd/MM/yyyy 06:30:15" gives "06:30".
            strTime = strTime.Substring(11, 5);

            // The label shows the local date and time in the culture's own format.
            CurrentTimeLabel.Text = localZone.ToLocalTime(currentDate).ToString();
            #region get current time
            #endregion;

            // The clock text equals the alarm for the whole minute, about 60 ticks. playAlarm is
            // cleared after the first play, so the alarm starts once per match rather than every
            // second.
            if (AlarmDateTime1 == strTime)
            {
                if (playAlarm)
                {
                    Alarm();
                    playAlarm = false;
                }

                if (playAlarm)
                {
                    SnoozeButton.Show();
                    AwakeButton.Show();
                }
            }

            // This is the snooze trigger. tickIndex runs through 0..60, so each cycle is 61 ticks.
            // tempTick is -1 when no snooze is pending, so it never matches until Snooze sets it,
            // and it goes back to -1 once it has fired.
            if (tempTick == tickIndex)
            {
                playAlarm = true;
                Alarm();
                playAlarm = false;
                tempTick = -1;
            }

            // When the file has ended, this plays it once more and clears repeatAlarm. Alarm sets
            // repeatAlarm again, so a file alarm keeps repeating until Snooze or wake.
            if (waveOutDevice.PlaybackState == PlaybackState.Stopped && repeatAlarm == true)
            {
                playAlarm = true;
                Alarm();
                repeatAlarm = false;
            }


        }

        /// <summary>
        /// Starts the alarm sound unless offAlarm is set. With a tune reader it rewinds and plays
        /// the file on a fresh device; otherwise it plays an endless sine tone. Either way it shows
        /// the label and the snooze and wake buttons, and sets playAlarm.
        /// </summary>
        private void Alarm()
        {

            if (!offAlarm)
            {

                try
                {
                    //NAudio section
                    waveOutDevice.Dispose();
                    waveOutDevice = new WaveOut();
                    waveOutDevice.PlaybackStopped += waveOutDevice_PlaybackStopped;

                    if (audioFileReader != null)
                    {
                        // Replays the reader kept from the tune dialog, because audioFileReader
                        // and alarmTuneReader hold the same object.
                        audioFileReader = alarmTuneReader;
                        audioFileReader.Position = 0;

                        AlarmLabel.Text = SetLabelTextBox.Text != "Set Label" ? SetLabelTextBox.Text : string.Empty;

                        AlarmLabel.Show();
                        SnoozeButton.Show();
                        AwakeButton.Show();
                        playAlarm = true;
                        waveOutDevice.Init(audioFileReader);
                        waveOutDevice.Stop();
                        waveOutDevice.Play();
                        repeatAlarm = true;

                    }
                    else
                    {
                        //Test Sound generator
                        var sine32 = new SinewaveProvider32();
                        // 32000 samples per second on one channel, giving an 850 Hz tone at full
                        // amplitude.
                        sine32.SetWaveFormat(32000, 1);
                        sine32.Frequency = 850;
                        sine32.Amplitude = 1;

                        // Disposing the previous sine output first stops any tone still playing
                        // before a new one starts.
                        waveOut.Dispose();
                        waveOut = new WaveOut();
                        waveOut.Init(sine32);
                        waveOut.Play();

                        if (SetLabelTextBox.Text != "Set Label")
                        {
                            AlarmLabel.Text = SetLabelTextBox.Text;
                        }
                        else
                        {
                            AlarmLabel.Text = string.Empty;
                        }

                        AlarmLabel.Show();
                        SnoozeButton.Show();
                        AwakeButton.Show();
                        playAlarm = true;

                        //Test Sound generator

                        waveOutDevice.Dispose();

                    }
                    #region play music
                    #endregion


                }
                catch(Exception ex)
                {
                    // Shows the full exception text, so a failed play leaves the clock running.
                    MessageBox.Show(ex.ToString());
                }

            }
        }

        /// <summary>
        /// Stores the text box value unchanged and arms playAlarm. Only a two-digit 24-hour time
        /// such as "06:30" can match the clock; "6:30" or "6.30" never fires.
        /// </summary>
        private void SetAlarm(int alarm)
        {

            AlarmDateTime1 = SetAlarmTimeTextBox.Text;
            playAlarm = true;


            #region Alarm stuff 
            #endregion
        }


        private void button4_Click(object sender, EventArgs e)
        {

            // Without a tune this only warns. The alarm is still set and will sound with the sine
            // tone.
            if (audioFileReader == null)
            {
                MessageBox.Show("You have not selected an alarm tune MP3/WAV file.");
            }
                
            
            offAlarm = false;
            AlarmGroupBox.Hide();
            SetAlarm(0);

            #region alarm group box ok button
            #endregion
        }

        /// <summary>
        /// Sets textFlag again, so the first click on the time box after reopening clears it, even
        /// if it holds a time typed earlier.
        /// </summary>
        private void SetAlarm1Button_Click(object sender, EventArgs e)
        {
            AlarmGroupBox.Show();
            textFlag = true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            AlarmGroupBox.Hide();
            // An alarm that is set stays armed; only a tune chosen with no alarm set is disarmed.
            playAlarm = playAlarm && AlarmDateTime1 != "No Alarm";
        }

        /// <summary>
        /// Stops whichever output is sounding and schedules the alarm to sound again one tick cycle
        /// later.
        /// </summary>
        private void SnoozeButton_Click(object sender, EventArgs e)
        {

            AlarmLabel.Hide();
            SnoozeButton.Hide();
            AwakeButton.Hide();

            playAlarm = false;
            repeatAlarm = false;

            if (audioFileReader != null)
            {
                waveOutDevice.Stop();
                waveOutDevice.Dispose();
            }
            else
            {
                waveOut.Stop();
                waveOut.Dispose();
            }


            // Adding 60 and then taking 60 off when the sum is over 60 leaves tempTick equal to
            // tickIndex for any tick above zero. For example, at tickIndex 5 the value 65 becomes
            // 5, which is reached again after 61 ticks. At tickIndex 0 it stays 60, which is
            // reached after 60 ticks.
            tempTick = tickIndex + 60;

            if (tempTick > 60)
            {
                tempTick -= 60;
                playAlarm = false;
            }

            #region suspend alarm
            #endregion
        }

        private void SetAlarmTimeTextBox_Click(object sender, EventArgs e)
        {
            if (textFlag)
            {
                SetAlarmTimeTextBox.Text = string.Empty;
                textFlag = false;
            }
        }

        /// <summary>
        /// Raised by the file device when playback ends or is stopped. It replays only while
        /// playAlarm is true.
        /// </summary>
        private void waveOutDevice_PlaybackStopped(object sender, StoppedEventArgs e)
        {
            if (playAlarm)
            {
                Alarm();
            }
        }

        private void AlarmTuneButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.InitialDirectory = "c:\\";
            openFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            // Index 2 selects the All files filter, so MP3 and WAV files are listed.
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;



            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Both fields refer to one reader. If the file can't be opened, the previous
                    // reader stays in place; else it is closed.
                    audioFileReader = new AudioFileReader(openFileDialog1.FileName);
                    if (alarmTuneReader != null)
                    {
                        alarmTuneReader.Dispose();
                    }
                    alarmTuneReader = audioFileReader;
                    // Choosing a tune arms playAlarm; Go back clears it again if no alarm time is
                    // set.
                    playAlarm = true;
                    #region Audio FIle reader stuff
                    #endregion
                }
                catch (Exception)
                {
                    MessageBox.Show("Could not read the file. Please make sure your alarm tune is an MP3 file!");
                }
            }
            #region open mp3 file user interface
            #endregion
        }

        /// <summary>
        /// Starts a new copy of the program and closes this one, so every flag, reader and snooze
        /// returns to its start state.
        /// </summary>
        private void AwakeButton_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(Application.ExecutablePath);
            this.Close();
        }

        private void SetLabelTextBox_Click(object sender, EventArgs e)
        {
            // Clears only the "Set Label" placeholder, so clicks keep a typed label.
            if (SetLabelTextBox.Text == "Set Label")
            {
                SetLabelTextBox.Text = string.Empty;
            }
        }

        private void SetLabelTextBox_Leave(object sender, EventArgs e)
        {
        }

    }

    #region Generic Naudio functions
    /// <summary>
    /// Generates a sine wave as 32-bit float samples for the fallback alarm tone.
    /// </summary>
    public class SinewaveProvider32 : WaveProvider32
    {
        int sample;

        public SinewaveProvider32()
        {
            Frequency = 1000;
            Amplitude = 0.25f;
        }

        public float Frequency { get; set; }
        public float Amplitude { get; set; }

        /// <summary>
        /// Fills sampleCount samples starting at offset and always returns sampleCount, so the
        /// stream never ends. The sample counter wraps each second, and with a whole-number
        /// frequency the phase still matches. For example, 850 Hz at 32000 Hz gives sin(2π·850) = 0
        /// at sample 32000, the same as at sample 0.
        /// </summary>
        public override int Read(float[] buffer, int offset, int sampleCount)
        {
            int sampleRate = WaveFormat.SampleRate;
            for (int n = 0; n < sampleCount; n++)
            {
                buffer[n + offset] = (float)(Amplitude * Math.Sin((2 * Math.PI * sample * Frequency) / sampleRate));
                sample++;
                if (sample >= sampleRate) sample = 0;
            }
            return sampleCount;
        }
    }

    #endregion
}
