// Stand-in for the Everyplay SDK's gameplay recorder (Everyplay): only the ReadyForRecording event, which
// never fires because nothing can be recorded here.
public class Everyplay
{
	public delegate void ReadyForRecordingDelegate(bool enabled);

#pragma warning disable CS0067
	public static event ReadyForRecordingDelegate ReadyForRecording;
#pragma warning restore CS0067
}
