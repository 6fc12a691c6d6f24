/*
 * Declares the read-only work, duration, milestone, baseline and custom fields of the MS Project
 * Task COM type, with compiler warnings switched off for the file. Every getter carries the same
 * DispId as its property, is supplied by the runtime's COM interop rather than by C# code, and
 * returns object, so a value arrives as whatever the COM variant holds and callers must test its
 * type before casting. Each DispId equals the id that PlanFields pairs with the same field name,
 * Duration with 188743709 for example.
 */
#pragma warning disable
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.MSProject
{
	public partial interface Task
	{
		/// <summary>
		/// The task's own duration, apart from the custom Duration1 to Duration10 further down;
		/// each read is a fresh call into the COM object, not a cached value.
		/// </summary>
		[DispId(188743709)]
		object Duration { [DispId(188743709), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		/// <summary>
		/// Work, ActualWork and RemainingWork sit two apart at 188743680, 188743682 and 188743684,
		/// and BaselineWork fills the gap at 188743681, so these ids must be copied one by one
		/// rather than stepped from a neighbour.
		/// </summary>
		[DispId(188743680)]
		object Work { [DispId(188743680), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743682)]
		object ActualWork { [DispId(188743682), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743684)]
		object RemainingWork { [DispId(188743684), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		/// <summary>
		/// The milestone flag comes back boxed like every other value here; casting the object
		/// straight to bool throws InvalidCastException unless the variant really holds a boolean,
		/// while Convert.ToBoolean also accepts numeric values.
		/// </summary>
		[DispId(188743704)]
		object Milestone { [DispId(188743704), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		/// <summary>
		/// BaselineStart and BaselineFinish are adjacent at 188743723 and 188743724, while
		/// BaselineDuration at 188743707 and BaselineWork at 188743681 lie well below them, so the
		/// baseline fields form no single range.
		/// </summary>
		[DispId(188743723)]
		object BaselineStart { [DispId(188743723), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743724)]
		object BaselineFinish { [DispId(188743724), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743707)]
		object BaselineDuration { [DispId(188743707), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743681)]
		object BaselineWork { [DispId(188743681), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		/// <summary>
		/// Number1 to Number5 are consecutive, 188743767 to 188743771, but Number6 jumps to
		/// 188743982, so first id plus N minus 1 holds only up to Number5; for Number6 it would
		/// give 188743772, which no member here uses.
		/// </summary>
		[DispId(188743767)]
		object Number1 { [DispId(188743767), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743768)]
		object Number2 { [DispId(188743768), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743769)]
		object Number3 { [DispId(188743769), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743770)]
		object Number4 { [DispId(188743770), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743771)]
		object Number5 { [DispId(188743771), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		/// <summary>
		/// Number6 to Number20 run unbroken from 188743982 to 188743996, fifteen ids for fifteen
		/// fields.
		/// </summary>
		[DispId(188743982)]
		object Number6 { [DispId(188743982), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743983)]
		object Number7 { [DispId(188743983), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743984)]
		object Number8 { [DispId(188743984), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743985)]
		object Number9 { [DispId(188743985), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743986)]
		object Number10 { [DispId(188743986), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743987)]
		object Number11 { [DispId(188743987), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743988)]
		object Number12 { [DispId(188743988), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743989)]
		object Number13 { [DispId(188743989), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743990)]
		object Number14 { [DispId(188743990), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743991)]
		object Number15 { [DispId(188743991), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743992)]
		object Number16 { [DispId(188743992), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743993)]
		object Number17 { [DispId(188743993), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743994)]
		object Number18 { [DispId(188743994), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743995)]
		object Number19 { [DispId(188743995), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743996)]
		object Number20 { [DispId(188743996), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		/// <summary>
		/// Flag1 to Flag10 take 188743752 to 188743761 and Flag11 restarts at 188743972; the order
		/// matches the Flag list in PlanFields, where position plus one gives the suffix, so index
		/// 10 there is Flag11.
		/// </summary>
		[DispId(188743752)]
		object Flag1 { [DispId(188743752), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743753)]
		object Flag2 { [DispId(188743753), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743754)]
		object Flag3 { [DispId(188743754), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743755)]
		object Flag4 { [DispId(188743755), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743756)]
		object Flag5 { [DispId(188743756), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743757)]
		object Flag6 { [DispId(188743757), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743758)]
		object Flag7 { [DispId(188743758), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743759)]
		object Flag8 { [DispId(188743759), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743760)]
		object Flag9 { [DispId(188743760), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743761)]
		object Flag10 { [DispId(188743761), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		/// <summary>
		/// Flag11 to Flag20 end at 188743981, one below Number6's 188743982, so the second flag
		/// block and the second number block form one continuous stretch of ids.
		/// </summary>
		[DispId(188743972)]
		object Flag11 { [DispId(188743972), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743973)]
		object Flag12 { [DispId(188743973), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743974)]
		object Flag13 { [DispId(188743974), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743975)]
		object Flag14 { [DispId(188743975), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743976)]
		object Flag15 { [DispId(188743976), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743977)]
		object Flag16 { [DispId(188743977), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743978)]
		object Flag17 { [DispId(188743978), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743979)]
		object Flag18 { [DispId(188743979), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743980)]
		object Flag19 { [DispId(188743980), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743981)]
		object Flag20 { [DispId(188743981), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		/// <summary>
		/// Date1 to Date10 are one unbroken run, 188743945 to 188743954, so for dates alone first
		/// id plus N minus 1 gives every id; Date10 is 188743945 plus 9.
		/// </summary>
		[DispId(188743945)]
		object Date1 { [DispId(188743945), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743946)]
		object Date2 { [DispId(188743946), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743947)]
		object Date3 { [DispId(188743947), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743948)]
		object Date4 { [DispId(188743948), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743949)]
		object Date5 { [DispId(188743949), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743950)]
		object Date6 { [DispId(188743950), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743951)]
		object Date7 { [DispId(188743951), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743952)]
		object Date8 { [DispId(188743952), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743953)]
		object Date9 { [DispId(188743953), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743954)]
		object Date10 { [DispId(188743954), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		/// <summary>
		/// Custom Duration1 to Duration3 use 188743783 to 188743785, but Duration4 continues at
		/// 188743955, right after Date10's 188743954, so the ten custom durations split three and
		/// seven.
		/// </summary>
		[DispId(188743783)]
		object Duration1 { [DispId(188743783), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743784)]
		object Duration2 { [DispId(188743784), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743785)]
		object Duration3 { [DispId(188743785), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		/// <summary>
		/// Duration4 to Duration10 run 188743955 to 188743961, the last DispId declared in this
		/// interface.
		/// </summary>
		[DispId(188743955)]
		object Duration4 { [DispId(188743955), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743956)]
		object Duration5 { [DispId(188743956), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743957)]
		object Duration6 { [DispId(188743957), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743958)]
		object Duration7 { [DispId(188743958), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743959)]
		object Duration8 { [DispId(188743959), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743960)]
		object Duration9 { [DispId(188743960), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
		[DispId(188743961)]
		object Duration10 { [DispId(188743961), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }
	}
}
