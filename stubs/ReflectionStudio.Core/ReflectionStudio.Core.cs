// Stand-in for ReflectionStudio.Core, the document shell that the screen is written for: the document
// base class, the tracer, the status events, the wait cursor and the program's folder, with only the
// members that the screen calls.
namespace ReflectionStudio.Components.UserControls {
	public class DocumentBase : System.Windows.Controls.UserControl {
		public virtual void SetUp(System.Collections.Generic.Dictionary < string, object > dicParamater) {
		}
	}
}
namespace ReflectionStudio.Core.Events {
	public enum StatusEventType {
		RunningProgress,
		StopProgress
	}
	public static class Tracer {
		public static void Error(string message, System.Exception ex) {
			System.Diagnostics.Trace.TraceError(ex.Message + System.Environment.NewLine + message);
		}
	}
	public class EventDispatcher {
		public static readonly EventDispatcher Instance = new EventDispatcher();
		public void RaiseStatus(string message, StatusEventType type) {
			System.Diagnostics.Trace.WriteLine(type + ": " + message);
		}
	}
}
namespace ReflectionStudio.Core.Helpers {
	/// <summary>
	/// Shows the wait cursor while it lives.
	/// </summary>
	public class LongOperation : System.IDisposable {
		public LongOperation(System.Windows.UIElement owner, string message) {
			System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
		}
		public void Dispose() {
			System.Windows.Input.Mouse.OverrideCursor = null;
		}
	}
}
namespace ReflectionStudio.Core {
	public static class PathHelper {
		public static string ApplicationPath {
			get {
				return System.AppDomain.CurrentDomain.BaseDirectory;
			}
		}
	}
}
