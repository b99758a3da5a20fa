/// <summary>
/// SortingLayer Resources auto-generated using TypeSafe v1.2.2-Unity5
/// </summary>
using TypeSafe;
using System.Collections.ObjectModel;
using System.Collections.Generic;

public sealed class SRSortingLayers {
	const string _tsInternal="1.2.2-Unity5";

	private SRSortingLayers() {
	}

	/// <summary>
	/// Default reads position 0, so inserting an entry ahead of it changes what Default returns.
	/// </summary>
	static IList<SortingLayer> __all = new ReadOnlyCollection<SortingLayer>(
		new [] {
               new SortingLayer("Default",0)
		});

	/// <summary>Gets the sorting layer Default</summary>
	public static SortingLayer Default { get { return __all[0]; } }

	/// <summary>The list of all defined SortingLayer Resources</summary>
	public static IList<SortingLayer> All { get {return __all;} }
}
