// Stand-in for ELAN's ELANNotification (Android local notifications): send() schedules it with ELANManager.
public class ELANNotification {
	public string fullClassName;
	public string title;
	public string message;
	public long delay;
	public string IDs;

	public void send() {
		ELANManager.Schedule(this);
	}
}
