// MapViewStub: a plain stand-in for the map view ActiveX component, not a renderer. It draws
// nothing; it keeps a 2-D view (centre, world units per pixel, rotation) and answers each
// _DMapview call from it, so that the library's callers can run where the component is missing.
// Rotate takes its angle in degrees, counterclockwise; z is ignored and given back as 0.
using System;
using System.Collections.Generic;
using System.IO;

namespace MapviewLib.Stubs
{
	public class MapViewStub : GMMapView
	{
		private const int E_FAIL = unchecked((int)0x80004005);

		private readonly int m_width;
		private readonly int m_height;
		private readonly double[] m_content;
		private readonly double[] m_selection;
		private double m_centerX, m_centerY, m_scale, m_angle;
		private readonly Stack<double[]> m_views = new Stack<double[]>();
		private int m_dynamicDepth;

		/// <summary>
		/// Ranges are { x1, y1, x2, y2 } in world units; selection is null when nothing is selected.
		/// The view starts fitted to the content, with no earlier view.
		/// </summary>
		public MapViewStub(int width, int height, double[] content, double[] selection)
		{
			this.m_width = width;
			this.m_height = height;
			this.m_content = content;
			this.m_selection = selection;
			this.Fit();
			this.m_views.Clear();
		}

		#region View changes
		public int Fit()
		{
			return this.Show(this.m_content[0], this.m_content[1], this.m_content[2], this.m_content[3]);
		}

		public int ZoomArea(double x1, double y1, double z1, double x2, double y2, double z2)
		{
			return this.Show(x1, y1, x2, y2);
		}

		public int ZoomRectangle(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double x4, double y4, double z4)
		{
			return this.Show(Math.Min(Math.Min(x1, x2), Math.Min(x3, x4)), Math.Min(Math.Min(y1, y2), Math.Min(y3, y4)),
				Math.Max(Math.Max(x1, x2), Math.Max(x3, x4)), Math.Max(Math.Max(y1, y2), Math.Max(y3, y4)));
		}

		public int Zoom(bool bZoomOut, bool bZoomOnCntrPoint, double zoomPointX, double zoomPointY, double zoomPointZ, object bMoveToCenter)
		{
			this.Keep();
			double factor = bZoomOut ? 2 : 0.5;
			this.m_scale *= factor;
			if (!bZoomOnCntrPoint)
			{
				// the zoom point stays where it was in the window
				this.m_centerX = zoomPointX + (this.m_centerX - zoomPointX) * factor;
				this.m_centerY = zoomPointY + (this.m_centerY - zoomPointY) * factor;
			}
			if (bMoveToCenter is bool && (bool)bMoveToCenter)
			{
				this.m_centerX = zoomPointX;
				this.m_centerY = zoomPointY;
			}
			return 0;
		}

		public int Pan(double deltaX, double deltaY, double deltaZ)
		{
			return this.Center(this.m_centerX + deltaX, this.m_centerY + deltaY, 0);
		}

		public int Center(double x, double y, double z)
		{
			this.Keep();
			this.m_centerX = x;
			this.m_centerY = y;
			return 0;
		}

		public int Rotate(double angle)
		{
			this.Keep();
			this.m_angle += angle * Math.PI / 180;
			return 0;
		}

		public int PreviousView()
		{
			if (this.m_views.Count == 0)
				return E_FAIL;
			double[] view = this.m_views.Pop();
			this.m_centerX = view[0];
			this.m_centerY = view[1];
			this.m_scale = view[2];
			this.m_angle = view[3];
			return 0;
		}

		public int FitSelectedObjects(object ZoomFactor)
		{
			if (this.m_selection == null)
				return E_FAIL;
			int hr = this.Show(this.m_selection[0], this.m_selection[1], this.m_selection[2], this.m_selection[3]);
			if (hr == 0 && ZoomFactor is IConvertible)
				this.m_scale *= Convert.ToDouble(ZoomFactor);
			return hr;
		}

		public int CenterSelectedObjects()
		{
			if (this.m_selection == null)
				return E_FAIL;
			return this.Center((this.m_selection[0] + this.m_selection[2]) / 2, (this.m_selection[1] + this.m_selection[3]) / 2, 0);
		}

		/// <summary>
		/// Keeps the current view, then shows the given range whole; an empty range cannot be shown.
		/// </summary>
		private int Show(double x1, double y1, double x2, double y2)
		{
			if (x1 == x2 || y1 == y2)
				return E_FAIL;
			this.Keep();
			this.m_centerX = (x1 + x2) / 2;
			this.m_centerY = (y1 + y2) / 2;
			this.m_scale = Math.Max(Math.Abs(x2 - x1) / this.m_width, Math.Abs(y2 - y1) / this.m_height);
			return 0;
		}

		private void Keep()
		{
			this.m_views.Push(new double[] { this.m_centerX, this.m_centerY, this.m_scale, this.m_angle });
		}
		#endregion	// View changes

		#region Conversions
		public int GetRange(ref double x1, ref double y1, ref double z1, ref double x2, ref double y2, ref double z2)
		{
			x1 = y1 = double.MaxValue;
			x2 = y2 = double.MinValue;
			foreach (int[] corner in new[] { new[] { 0, 0 }, new[] { this.m_width, 0 }, new[] { 0, this.m_height }, new[] { this.m_width, this.m_height } })
			{
				double x = 0, y = 0, z = 0;
				this.WindowToWorld(corner[0], corner[1], ref x, ref y, ref z);
				x1 = Math.Min(x1, x);
				y1 = Math.Min(y1, y);
				x2 = Math.Max(x2, x);
				y2 = Math.Max(y2, y);
			}
			z1 = z2 = 0;
			return 0;
		}

		public int WindowToWorld(int windowX, int windowY, ref double worldX, ref double worldY, ref double worldZ)
		{
			double dx = (windowX - this.m_width / 2.0) * this.m_scale;
			double dy = (this.m_height / 2.0 - windowY) * this.m_scale;
			worldX = this.m_centerX + dx * Math.Cos(this.m_angle) - dy * Math.Sin(this.m_angle);
			worldY = this.m_centerY + dx * Math.Sin(this.m_angle) + dy * Math.Cos(this.m_angle);
			worldZ = 0;
			return 0;
		}

		public int WorldToWindow(double worldX, double worldY, double worldZ, ref int windowX, ref int windowY)
		{
			double x, y;
			this.ToWindow(worldX, worldY, out x, out y);
			windowX = (int)Math.Round(x);
			windowY = (int)Math.Round(y);
			return 0;
		}

		public int GetViewMatrix(ref double transX, ref double transY, ref double scaling)
		{
			// where the world origin lands in the window, and window pixels per world unit
			this.ToWindow(0, 0, out transX, out transY);
			scaling = 1 / this.m_scale;
			return 0;
		}

		public int WindowDistanceToWorldDistance(double dWindowDistance, ref double dWorldDistance)
		{
			dWorldDistance = dWindowDistance * this.m_scale;
			return 0;
		}

		public int WorldDistanceToWindowDistance(double dWorldDistance, ref double dWindowDistance)
		{
			dWindowDistance = dWorldDistance / this.m_scale;
			return 0;
		}

		private void ToWindow(double worldX, double worldY, out double windowX, out double windowY)
		{
			double dx = worldX - this.m_centerX;
			double dy = worldY - this.m_centerY;
			windowX = this.m_width / 2.0 + (dx * Math.Cos(this.m_angle) + dy * Math.Sin(this.m_angle)) / this.m_scale;
			windowY = this.m_height / 2.0 - (dy * Math.Cos(this.m_angle) - dx * Math.Sin(this.m_angle)) / this.m_scale;
		}
		#endregion	// Conversions

		#region Display
		public int Refresh(object bRedrawAll)
		{
			return 0;
		}

		public int BeginDynamic()
		{
			this.m_dynamicDepth++;
			return 0;
		}

		public int EndDynamic()
		{
			if (this.m_dynamicDepth == 0)
				return E_FAIL;
			this.m_dynamicDepth--;
			return 0;
		}

		public int BroadcastWorldPoint(int nMsg, int nMetaKeyFlag, double worldX, double worldY, double worldZ, object bMoveCursor)
		{
			int x = 0, y = 0;
			this.WorldToWindow(worldX, worldY, worldZ, ref x, ref y);
			return x >= 0 && x < this.m_width && y >= 0 && y < this.m_height ? 0 : E_FAIL;
		}

		/// <summary>
		/// Writes a blank (white) 24-bit BMP of the window's size; a file that cannot be written,
		/// an empty name among them, gives that error's HRESULT.
		/// </summary>
		public int SaveDisplayToFile(string filename, int hPalette)
		{
			int row = (this.m_width * 3 + 3) / 4 * 4;
			byte[] bmp = new byte[54 + row * this.m_height];
			for (int i = 54; i < bmp.Length; i++)
				bmp[i] = 0xff;
			bmp[0] = (byte)'B';
			bmp[1] = (byte)'M';
			BitConverter.GetBytes(bmp.Length).CopyTo(bmp, 2);
			BitConverter.GetBytes(54).CopyTo(bmp, 10);
			BitConverter.GetBytes(40).CopyTo(bmp, 14);
			BitConverter.GetBytes(this.m_width).CopyTo(bmp, 18);
			BitConverter.GetBytes(this.m_height).CopyTo(bmp, 22);
			BitConverter.GetBytes((short)1).CopyTo(bmp, 26);
			BitConverter.GetBytes((short)24).CopyTo(bmp, 28);
			try
			{
				File.WriteAllBytes(filename, bmp);
			}
			catch (Exception e)
			{
				return e.HResult;
			}
			return 0;
		}

		public void AboutBox()
		{
			Console.WriteLine("MapViewStub: a plain stand-in for the map view component, not a renderer.");
		}
		#endregion	// Display
	}
}
