using System;
using MapviewLib;
using MapviewLib.Stubs;

namespace MapviewLib.Example
{
	/// <summary>
	/// Drives each call of the map view once through a GMMapView reference, checking and printing
	/// every HRESULT; exits 1 when a call that should succeed fails.
	/// </summary>
	internal static class Program
	{
		private static int m_failures;

		private static int Main(string[] args)
		{
			// Where the component is registered: GMMapView view = new GMMapView();
			// Here, the stand-in: a 400 x 300 window over content from (0, 0) to (1000, 750), with one selected object.
			GMMapView view = new MapViewStub(400, 300, new double[] { 0, 0, 1000, 750 }, new double[] { 100, 100, 300, 200 });

			Console.WriteLine("PreviousView with no earlier view: hr=0x{0:X8}", view.PreviousView());
			ShowRange(view, "Fit", view.Fit());
			ShowRange(view, "ZoomArea (100,100)-(500,400)", view.ZoomArea(100, 100, 0, 500, 400, 0));
			ShowRange(view, "Zoom in about (200,200), centred", view.Zoom(false, false, 200, 200, 0, true));
			ShowRange(view, "Zoom out about the centre", view.Zoom(true, true, 0, 0, 0));
			ShowRange(view, "ZoomRectangle", view.ZoomRectangle(0, 0, 0, 400, 0, 0, 400, 300, 0, 0, 300, 0));
			ShowRange(view, "Pan by (50,-25)", view.Pan(50, -25, 0));
			ShowRange(view, "Center on (500,375)", view.Center(500, 375, 0));
			ShowRange(view, "Rotate 90 degrees", view.Rotate(90));
			ShowRange(view, "PreviousView", view.PreviousView());

			double worldX = 0, worldY = 0, worldZ = 0;
			int windowX = 0, windowY = 0;
			Check("WindowToWorld (100,50)", view.WindowToWorld(100, 50, ref worldX, ref worldY, ref worldZ));
			Console.WriteLine("  world ({0}, {1}, {2})", worldX, worldY, worldZ);
			Check("WorldToWindow back", view.WorldToWindow(worldX, worldY, worldZ, ref windowX, ref windowY));
			Console.WriteLine("  window ({0}, {1})", windowX, windowY);

			double worldDistance = 0, windowDistance = 0;
			Check("WindowDistanceToWorldDistance 10", view.WindowDistanceToWorldDistance(10, ref worldDistance));
			Check("WorldDistanceToWindowDistance back", view.WorldDistanceToWindowDistance(worldDistance, ref windowDistance));
			Console.WriteLine("  10 px = {0} world units = {1} px", worldDistance, windowDistance);

			double transX = 0, transY = 0, scaling = 0;
			Check("GetViewMatrix", view.GetViewMatrix(ref transX, ref transY, ref scaling));
			Console.WriteLine("  translation ({0}, {1}), scaling {2}", transX, transY, scaling);

			Check("Refresh", view.Refresh());
			Check("BeginDynamic", view.BeginDynamic());
			Check("EndDynamic", view.EndDynamic());
			ShowRange(view, "FitSelectedObjects x1.5", view.FitSelectedObjects(1.5));
			ShowRange(view, "CenterSelectedObjects", view.CenterSelectedObjects());
			Check("BroadcastWorldPoint (200,150)", view.BroadcastWorldPoint(0, 0, 200, 150, 0));
			Check("SaveDisplayToFile", view.SaveDisplayToFile(args.Length > 0 ? args[0] : "", 0));
			view.AboutBox();

			Console.WriteLine(m_failures == 0 ? "All calls succeeded." : m_failures + " call(s) failed.");
			return m_failures == 0 ? 0 : 1;
		}

		private static void Check(string call, int hr)
		{
			Console.WriteLine("{0}: hr=0x{1:X8}", call, hr);
			if (hr != 0)
				m_failures++;
		}

		/// <summary>
		/// Checks a change of view, then prints the range that the window shows after it.
		/// </summary>
		private static void ShowRange(GMMapView view, string call, int hr)
		{
			Check(call, hr);
			double x1 = 0, y1 = 0, z1 = 0, x2 = 0, y2 = 0, z2 = 0;
			Check("  GetRange", view.GetRange(ref x1, ref y1, ref z1, ref x2, ref y2, ref z2));
			Console.WriteLine("  range ({0}, {1}) - ({2}, {3})", x1, y1, x2, y2);
		}
	}
}
