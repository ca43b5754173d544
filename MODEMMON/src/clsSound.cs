/*
 * Plays a sound file through the Windows sndPlaySound API with the async flag, so playSound
 * returns without waiting for playback to end.
 */
using System.Runtime.InteropServices;

namespace MODEMMON
{
    public class clsSound
    {
        const int SND_SYNC = 0;
        const int SND_ASYNC = 1;

        [DllImport("winmm.dll", EntryPoint = "sndPlaySound")]
        public static extern int sndPlaySound(string lpszSoundName, int uFlags);

        public clsSound()
        {
            ;
        }

        public void playSound(string fname)
        {
            // Names of four characters or fewer, including an empty string, are skipped without
            // calling the API.
            if (fname.Length > 4)
            {
                sndPlaySound(fname, SND_ASYNC);
            }
        }
    }
}
