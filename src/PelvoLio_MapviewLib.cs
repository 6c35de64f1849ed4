/*
 * Declares the .NET interop types for a COM map-view control, so managed code can drive it through
 * late-bound IDispatch calls. A caller declares GMMapView, and new GMMapView() creates the
 * GMMapViewClass coclass, whose extern methods forward each call to the component by DispId.
 * _DMapviewEvents_EventProvider holds the component's connection point container, looks up the
 * event connection point, and unadvises the sink helpers it tracks when disposed. Each
 * _DMapviewEvents_SinkHelper carries the cookie that Unadvise needs. The two constant classes give
 * int values that callers pass to the component.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MapviewLib
{
	#region _DMapview

	/// <summary>
	/// _DMapview Wrapper Interface
	/// </summary>
	#region _DMapview Wrapper
	[ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("47E3FD0E-88A2-11CF-A17B-006097382A1E")]
	public interface _DMapview
	{
		/// <summary>
		/// Because the interface is IDispatch-only, each call is sent through IDispatch::Invoke
		/// with this DispId. The DispId must match the component's type library, while the order of
		/// members here does not affect binding.
		/// </summary>
		[DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int Fit();

		[DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int ZoomArea(double x1, double y1, double z1, double x2, double y2, double z2);

		/// <summary>
		/// The optional argument is marshalled as a VARIANT (UnmanagedType.Struct), so the
		/// component receives whatever value the caller boxes into the object, or an omitted value.
		/// </summary>
		[DispId(8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int Zoom(bool bZoomOut, bool bZoomOnCntrPoint, double zoomPointX, double zoomPointY, double zoomPointZ, [In, Optional, MarshalAs(UnmanagedType.Struct)] object bMoveToCenter);

		[DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int Pan(double deltaX, double deltaY, double deltaZ);

		[DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int Center(double x, double y, double z);

		[DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int Rotate(double angle);

		/// <summary>
		/// The six values come back through ref parameters as two corner points of three
		/// coordinates each, so callers must assign the variables before the call.
		/// </summary>
		[DispId(12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int GetRange(ref double x1, ref double y1, ref double z1, ref double x2, ref double y2, ref double z2);

		/// <summary>
		/// Takes integer window coordinates and returns three double world coordinates through the
		/// ref parameters.
		/// </summary>
		[DispId(13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int WindowToWorld(int windowX, int windowY, ref double worldX, ref double worldY, ref double worldZ);

		/// <summary>
		/// The results are ints, so any fractional window position the component computes cannot be
		/// carried back through these parameters.
		/// </summary>
		[DispId(14), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int WorldToWindow(double worldX, double worldY, double worldZ, ref int windowX, ref int windowY);

		/// <summary>
		/// The TypeLibFunc flag FHidden marks this member as hidden in the type library; it can still
		/// be called through this interface.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(15)]
		int GetViewMatrix(ref double transX, ref double transY, ref double scaling);

		[DispId(19), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int PreviousView();

		/// <summary>
		/// Like Zoom's last argument, bRedrawAll travels as a VARIANT and may be left out by the
		/// caller.
		/// </summary>
		[DispId(0x17), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int Refresh([In, Optional, MarshalAs(UnmanagedType.Struct)] object bRedrawAll);

		[DispId(0x18), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int BeginDynamic();

		[DispId(0x19), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int EndDynamic();

		/// <summary>
		/// ZoomFactor is a VARIANT, so its numeric type is set by whatever the caller boxes.
		/// </summary>
		[DispId(0x1d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int FitSelectedObjects([In, Optional, MarshalAs(UnmanagedType.Struct)] object ZoomFactor);

		[DispId(30), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int CenterSelectedObjects();

		/// <summary>
		/// Sends a world point together with a message number and a meta-key flag; the optional
		/// bMoveCursor is passed as a VARIANT.
		/// </summary>
		[DispId(0x21), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int BroadcastWorldPoint(int nMsg, int nMetaKeyFlag, double worldX, double worldY, double worldZ, [In, Optional, MarshalAs(UnmanagedType.Struct)] object bMoveCursor);

		/// <summary>
		/// The twelve doubles form four points of three coordinates each, in x, y, z order per
		/// point.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(40)]
		int ZoomRectangle(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double x4, double y4, double z4);

		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x29)]
		int WindowDistanceToWorldDistance(double dWindowDistance, ref double dWorldDistance);

		[DispId(0x2a), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		int WorldDistanceToWindowDistance(double dWorldDistance, ref double dWindowDistance);

		/// <summary>
		/// The file name is marshalled as a BSTR, and hPalette is passed on as a plain int.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2b)]
		int SaveDisplayToFile([MarshalAs(UnmanagedType.BStr)] string filename, int hPalette);

		/// <summary>
		/// DispId -552 is the standard OLE control DISPID_ABOUTBOX. Unlike the other members, this
		/// one returns void.
		/// </summary>
		[DispId(-552), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void AboutBox();

	}//_DMapview
	#endregion	//_DMapview Wrapper
	#endregion	// _DMapview

	#region GMMapView
	/// <summary>
	/// GMMapView Wrapper
	/// </summary>
	#region GMMapView Wrapper
	/// <summary>
	/// The component's class interface: callers declare this type, and new GMMapView() creates a GMMapViewClass.
	/// </summary>
	[ComImport, Guid("47E3FD0E-88A2-11CF-A17B-006097382A1E"), CoClass(typeof(GMMapViewClass))]
	public interface GMMapView : _DMapview, _DMapviewEvents_Event
	{
	}//GMMapView

	/// <summary>
	/// This Guid is the class id used to create the component, and it differs from the interface
	/// Guid. ClassInterfaceType.None stops the runtime from generating a class interface. The
	/// ComSourceInterfaces string names the event interface, and the trailing double null ends the
	/// list.
	/// </summary>
	[ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl), Guid("47E3FD0D-88A2-11CF-A17B-006097382A1E"), ComSourceInterfaces("MapviewLib._DMapviewEvents\0\0")]
	public class GMMapViewClass : _DMapview, GMMapView, _DMapviewEvents_Event
    {
		/// <summary>
		/// The extern methods have no managed body: the runtime forwards each call to the
		/// underlying COM object, using the same DispIds as _DMapview.
		/// </summary>
		[DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int Fit();

		[DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int ZoomArea(double x1, double y1, double z1, double x2, double y2, double z2);

		[DispId(8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int Zoom(bool bZoomOut, bool bZoomOnCntrPoint, double zoomPointX, double zoomPointY, double zoomPointZ, [In, Optional, MarshalAs(UnmanagedType.Struct)] object bMoveToCenter);

		[DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int Pan(double deltaX, double deltaY, double deltaZ);

		[DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int Center(double x, double y, double z);

		[DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int Rotate(double angle);

		[DispId(12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int GetRange(ref double x1, ref double y1, ref double z1, ref double x2, ref double y2, ref double z2);

		[DispId(13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int WindowToWorld(int windowX, int windowY, ref double worldX, ref double worldY, ref double worldZ);

		[DispId(14), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int WorldToWindow(double worldX, double worldY, double worldZ, ref int windowX, ref int windowY);

		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(15)]
		public virtual extern int GetViewMatrix(ref double transX, ref double transY, ref double scaling);

		[DispId(19), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int PreviousView();

		[DispId(0x17), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int Refresh([In, Optional, MarshalAs(UnmanagedType.Struct)] object bRedrawAll);

		[DispId(0x18), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int BeginDynamic();

		[DispId(0x19), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int EndDynamic();

		[DispId(0x1d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int FitSelectedObjects([In, Optional, MarshalAs(UnmanagedType.Struct)] object ZoomFactor);

		[DispId(30), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int CenterSelectedObjects();

		[DispId(0x21), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int BroadcastWorldPoint(int nMsg, int nMetaKeyFlag, double worldX, double worldY, double worldZ, [In, Optional, MarshalAs(UnmanagedType.Struct)] object bMoveCursor);

		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(40)]
		public virtual extern int ZoomRectangle(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, double x4, double y4, double z4);

		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x29)]
		public virtual extern int WindowDistanceToWorldDistance(double dWindowDistance, ref double dWorldDistance);

		[DispId(0x2a), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern int WorldDistanceToWindowDistance(double dWorldDistance, ref double dWindowDistance);

		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x2b)]
		public virtual extern int SaveDisplayToFile([MarshalAs(UnmanagedType.BStr)] string filename, int hPalette);

		[DispId(-552), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		public virtual extern void AboutBox();
	}
	#endregion // GMMapView Wrapper
	#endregion // GMMapView 

	#region _DMapviewEvents
	/// <summary>
	/// _DMapviewEvents : the component's event dispinterface; its Guid is the one that
	/// _DMapviewEvents_EventProvider.Init asks the connection point for.
	/// </summary>
	#region _DMapviewEvents Dispinterface
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("47E3FD0F-88A2-11CF-A17B-006097382A1E")]
	public interface _DMapviewEvents
	{
	}//_DMapviewEvents
	#endregion	// _DMapviewEvents Dispinterface

	/// <summary>
	/// _DMapviewEvents_Event : the .NET side of the component's events.
	/// </summary>
	#region _DMapviewEvents_Event
	[ComEventInterface(typeof(_DMapviewEvents), typeof(_DMapviewEvents_EventProvider))]
	public interface _DMapviewEvents_Event
	{
	}//_DMapviewEvents_Event
	#endregion	// _DMapviewEvents_Event

	/// <summary>
	/// _DMapviewEvents_EventProvider : Provides Connect/Disconnect mechanism for obtaining connection points.
	/// </summary>
	#region _DMapviewEvents_EventProvider
	internal sealed class _DMapviewEvents_EventProvider : _DMapviewEvents_Event, IDisposable
	{
		/// <summary>
		/// The component object cast to its connection point container; the constructor sets it,
		/// and Init reads it.
		/// </summary>
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Sink helpers whose cookies Finalize passes to Unadvise. Init creates the list.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Set only by Init and cleared by Finalize. A null value is what makes Finalize return
		/// early.
		/// </summary>
		private UCOMIConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			// The 16 bytes make up the Guid of the event interface that is looked up in the
			// container.
			Guid gUID = new Guid(new byte[] { 15, 0xfd, 0xe3, 0x47, 0xa2, 0x88, 0xcf, 0x11, 0xa1, 0x7b, 0, 0x60, 0x97, 0x38, 0x2a, 30 });
			// If the container has no such connection point, m_ConnectionPoint stays null.
			this.m_ConnectionPointContainer.FindConnectionPoint(ref gUID, out this.m_ConnectionPoint);
			// The list starts empty, so until helpers are added, Finalize has nothing to unadvise.
			this.m_aEventSinkHelpers = new ArrayList();
		}

		public _DMapviewEvents_EventProvider(object container)
		{
			// The cast throws InvalidCastException if the object does not implement
			// UCOMIConnectionPointContainer. No lookup happens here, so m_ConnectionPoint stays
			// null until Init runs.
			this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)container;
		}

		/// <summary>
		/// Unadvises every sink helper from the connection point, then drops the connection point
		/// so that the cleanup runs only once.
		/// </summary>
		private void Finalize()
		{
			// The method returns here if Init never ran, if the container had no matching
			// connection point, or if cleanup has already run.
			if (this.m_ConnectionPoint == null)
				return;
			// Each list element is cast to _DMapviewEvents_SinkHelper, so an element of any other
			// type would throw InvalidCastException partway through the loop.
			foreach (_DMapviewEvents_SinkHelper helper in this.m_aEventSinkHelpers)
				this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
			this.m_ConnectionPoint = null;
		}

		// Dispose
		public void Dispose()
		{
			// Cleanup runs first, so the suppression below only applies once the connection point
			// has been released.
			this.Finalize();
			// Tells the runtime that no finalizer needs to run for this object.
			GC.SuppressFinalize(this); 
		}

	}//_DMapviewEvents_EventProvider
	#endregion	// _DMapviewEvents_EventProvider 

	#region _DMapviewEvents_SinkHelper
	/// <summary>
	/// _DMapviewEvents_SinkHelper
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	internal sealed class _DMapviewEvents_SinkHelper : _DMapviewEvents
	{
		/// <summary>
		/// Cookie that identifies this sink's connection. Finalize hands it to Unadvise. It stays 0
		/// until a caller assigns it.
		/// </summary>
		public int m_dwCookie;
		internal _DMapviewEvents_SinkHelper()
		{
			// Sets the cookie to 0 explicitly, which is also the default value of an int field.
			this.m_dwCookie = 0;
		}

	}//_DMapviewEvents_SinkHelper
	#endregion	//_DMapviewEvents_SinkHelper 
	#endregion	// _DMapviewEvents 

	#region Constants

	#region CursorTypeConstants
	/// <summary>
	/// CursorTypeConstants
	/// </summary>
	public abstract class CursorTypeConstants
	{
		/// <summary>
		/// The class is abstract and holds only constants, so it is used as a namespace for int
		/// values and is never instantiated. The values are not sequential and are passed to the
		/// component unchanged.
		/// </summary>
		public const int gmmvctCrossHair = 106;
		public const int gmmvctCrossHairZeroTolerance = 170;
		public const int gmmvctCrossHairOnEndPoint = 0xad;
		public const int gmmvctCrossHairOnElement = 0xa7;
		public const int gmmvctCrossHairOnVertex = 0xa8;
		public const int gmmvctNWArrow = 0x7e;
		public const int gmmvctNWArrowWithEllipsis = 0x92;
		public const int gmmvctNWArrowOnEndPoint = 0xb0;
		public const int gmmvctNWArrowOnElement = 0xaf;
		public const int gmmvctNWArrowOnVertex = 0xae;
		public const int gmmvctPan = 0xab;
		public const int gmmvctRotate = 0xa9;
		public const int gmmvctZoomIn = 0xb1;
		public const int gmmvctZoomOut = 0xb2;
		/// <summary>
		/// gmmvctCustomCursor sits apart from the other values, so it is easy to mistake for part
		/// of a range when adding constants.
		/// </summary>
		public const int gmmvctCustomCursor = 0x63;
		public const int gmmvctCrossHairOnCorner = 180;
		public const int gmmvctCrossHairOnMidPoint = 0xb5;
		public const int gmmvctCrossHairOnOrigin = 0xb6;
		public const int gmmvctRasterOpenSymbol = 0xb7;
		public const int gmmvctRasterClosedSymbol = 0xb8;
		public const int gmmvctRasterIntersection = 0xb9;
		public const int gmmvctRasterEndPoint = 0xba;
		public const int gmmvctRasterCorner = 0xbb;
		public const int gmmvctRasterCenter = 0xbc;
		public const int gmmvctNWEditMove = 0xc0;
		public const int gmmvctNWEditMoveW = 0xc1;
		public const int gmmvctNWEditSelectMove = 0xc2;
		public const int gmmvctNWEditTool = 0xc3;
		public const int gmmvctNWEditToolW = 0xc4;

	}//CursorTypeConstants
	#endregion	//CursorTypeConstants 

	#region MapSelectBehaviorConstants
	/// <summary>
	/// MapSelectBehaviorConstants
	/// </summary>
	public abstract class MapSelectBehaviorConstants
	{
		/// <summary>
		/// These three values form one group of selection behaviours.
		/// </summary>
		public const int gmwHighlightOnly = 1;
		public const int gmwHighlightAndCenter = 2;
		public const int gmwHighlightAndFit = 3;

		/// <summary>
		/// This second group reuses the values 1 and 2, so an int alone does not show which group
		/// it belongs to; callers must pass it to the matching setting.
		/// </summary>
		public const int gmwAnyWindowActive = 1;
		public const int gmwThisWindowNotActive = 2;  
	}//MapSelectBehaviorConstants
	#endregion	//MapSelectBehaviorConstants 
	#endregion	// Constants 

}; // namespace
