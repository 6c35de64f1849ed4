/*
 * Uses reflection to check that the generated interop types match the component. Each _DMapview
 * method must have a GMMapViewClass counterpart with the same parameters, return type, DispId and
 * PreserveSig, and GMMapView must name GMMapViewClass as its coclass. A third test runs the event
 * provider against recording fakes of the connection-point interfaces, so no registered component
 * is needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using MapviewLib;
using Xunit;

#pragma warning disable 618 // the provider speaks UCOMIConnectionPoint(Container)

namespace MapviewLib.Tests
{
	public class MapviewLibTests
	{
		public static IEnumerable<object[]> DMapviewMethods()
		{
			// Yields one row per public method name, so each interface call becomes its own theory
			// case.
			return typeof(_DMapview).GetMethods().Select(m => new object[] { m.Name });
		}

		/// <summary>
		/// Every call reaches the component by DispId, so the class must match the interface.
		/// </summary>
		[Theory]
		[MemberData(nameof(DMapviewMethods))]
		public void ClassDispatchesEachCallAsTheInterface(string name)
		{
			MethodInfo declared = typeof(_DMapview).GetMethod(name);
			Type[] parameters = declared.GetParameters().Select(p => p.ParameterType).ToArray();
			// Matching on the declared parameter types finds the overload with exactly the
			// interface's signature, not just any method of that name.
			MethodInfo implemented = typeof(GMMapViewClass).GetMethod(name, parameters);

			Assert.NotNull(implemented);
			Assert.Equal(declared.ReturnType, implemented.ReturnType);
			Assert.Equal(declared.GetCustomAttribute<DispIdAttribute>().Value, implemented.GetCustomAttribute<DispIdAttribute>().Value);
			// PreserveSig on both sides means a failing call comes back as an int HRESULT instead
			// of a thrown exception.
			Assert.True(declared.GetMethodImplementationFlags().HasFlag(MethodImplAttributes.PreserveSig));
			Assert.True(implemented.GetMethodImplementationFlags().HasFlag(MethodImplAttributes.PreserveSig));
		}

		[Fact]
		public void GMMapViewCreatesTheComponentClass()
		{
			Assert.Equal(typeof(GMMapViewClass), typeof(GMMapView).GetCustomAttribute<CoClassAttribute>().CoClass);
			// The coclass interface must carry the dispatch interface's GUID.
			Assert.Equal(typeof(_DMapview).GUID, typeof(GMMapView).GUID);
			Assert.True(typeof(GMMapView).IsAssignableFrom(typeof(GMMapViewClass)));
		}

		/// <summary>
		/// Dispose must unadvise every sink from the connection point that Init found for the event interface.
		/// </summary>
		[Fact]
		public void ProviderFindsEventConnectionPointAndUnadvisesSinksOnDispose()
		{
			RecordingContainer container = new RecordingContainer();
			_DMapviewEvents_EventProvider provider = new _DMapviewEvents_EventProvider(container);
			// Init is private, so it is invoked directly; the container records the GUID it is
			// asked for.
			typeof(_DMapviewEvents_EventProvider).GetMethod("Init", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(provider, null);
			// Sinks go straight into the provider's private list with made-up cookies, bypassing
			// Advise, which the fake point refuses.
			ArrayList sinks = (ArrayList)typeof(_DMapviewEvents_EventProvider).GetField("m_aEventSinkHelpers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(provider);
			foreach (int cookie in new[] { 3, 7 })
			{
				_DMapviewEvents_SinkHelper sink = new _DMapviewEvents_SinkHelper();
				sink.m_dwCookie = cookie;
				sinks.Add(sink);
			}

			provider.Dispose();

			Assert.Equal(typeof(_DMapviewEvents).GUID, container.Requested);
			// Assert.Equal on the list also checks order, so cookie 3 must be unadvised before 7.
			Assert.Equal(new[] { 3, 7 }, container.Point.Unadvised);
		}

		/// <summary>
		/// The component's side of the connection: records what the provider asks of it.
		/// </summary>
		private class RecordingContainer : UCOMIConnectionPointContainer
		{
			public Guid Requested;
			public RecordingPoint Point = new RecordingPoint();

			public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
			{
				this.Requested = riid;
				ppCP = this.Point;
			}

			public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
		}

		private class RecordingPoint : UCOMIConnectionPoint
		{
			public List<int> Unadvised = new List<int>();

			public void Unadvise(int dwCookie) { this.Unadvised.Add(dwCookie); }
			/// <summary>
			/// Every member except Unadvise throws, so the fakes support only the calls this test
			/// expects.
			/// </summary>
			public void Advise(object pUnkSink, out int pdwCookie) { throw new NotSupportedException(); }
			public void GetConnectionInterface(out Guid pIID) { throw new NotSupportedException(); }
			public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC) { throw new NotSupportedException(); }
			public void EnumConnections(out UCOMIEnumConnections ppEnum) { throw new NotSupportedException(); }
		}
	}
}
