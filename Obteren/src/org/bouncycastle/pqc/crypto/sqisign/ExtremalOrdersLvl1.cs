/*
 * Builds a fixed table of seven QuatExtremalMaximalOrder objects and one multi-precision constant
 * once per process, and keeps them in public static fields for other code to read. The static
 * constructor allocates the table and hands entry 0 to Normeq.lattice00SetExtremal. It then
 * creates empty objects for entries 1 to 6 and fills them from hard-coded limb arrays through
 * populateAlternates, which calls populateExtremal once per entry. Entry 0 is also exposed as
 * STANDARD_EXTREMAL_ORDER, and its order lattice as MAXORD_O0, so all three names reach shared
 * objects. No value here is computed at run time; every number comes from literal data.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;

namespace org.bouncycastle.pqc.crypto.sqisign
{
	/// <summary>
	/// Holds only static state; the private constructor keeps the class from being instantiated.
	/// Every field is set once by the static constructor, which the runtime runs before any static
	/// member is first used.
	/// </summary>
	[SourceFile("ExtremalOrdersLvl1.java")]
	internal sealed class ExtremalOrdersLvl1 : Object
	{
		/// <summary>
		/// Number of entries in EXTREMAL_ORDERS. The static constructor sizes the array and bounds
		/// its loop with the literal 7 rather than with this constant, so both places must change
		/// together.
		/// </summary>
		public const int NUM_EXTREMAL_ORDERS = 7;

		/// <summary>
		/// Set once in the static constructor from a four-limb literal.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static Ibz QUAT_PRIME_COFACTOR;

		/// <summary>
		/// Shared entries indexed 0 to 6: Normeq sets up entry 0, and populateAlternates fills
		/// entries 1 to 6. The array and its objects are mutable, so writing into any entry changes
		/// it for every reader.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static QuatExtremalMaximalOrder[] EXTREMAL_ORDERS;

		/// <summary>
		/// Holds the same object as EXTREMAL_ORDERS[0], not a copy, so a change made through either
		/// name shows through the other.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static QuatExtremalMaximalOrder STANDARD_EXTREMAL_ORDER;

		/// <summary>
		/// Points straight at the order lattice inside EXTREMAL_ORDERS[0], so it shares state with
		/// that entry and with STANDARD_EXTREMAL_ORDER.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static QuatLattice MAXORD_O0;

		/// <summary>
		/// Receives the Class object for QuatAlg as the static constructor's last step; nothing in
		/// this class reads it.
		/// </summary>
		[Signature("Ljava/lang/Class<Lorg/bouncycastle/pqc/crypto/sqisign/QuatAlg;>;")]
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Class UNUSED_ALG_REF;

		/// <summary>
		/// The body is empty. Because the class has an explicit static constructor, the first call
		/// to this method runs that constructor if it has not run yet, and that is the call's only
		/// effect.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void smh()
		{
		}

		/// <summary>
		/// Fills EXTREMAL_ORDERS[1] to [6], one populateExtremal call each. It expects all six
		/// objects to exist already, which the static constructor's loop ensures just before the
		/// call. Several arguments repeat within each of the six calls: the basis [0][0] argument
		/// and the z denominator repeat the denominator, basis [0][2] repeats basis [2][2], and z
		/// entries 1 and 3 repeat basis [1][1] and [3][1]. The five values for t are identical
		/// across all six calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void populateAlternates()
		{
			// Entry 1 gets q = 5. Entries 2 to 6 get 17, 37, 41, 53 and 97, so a.q rises with the
			// index.
			ExtremalOrdersLvl1.populateExtremal(ExtremalOrdersLvl1.EXTREMAL_ORDERS[1], 5, Ibz.fromMpLimbs(2, new long[]
			{
				0L,
				1152921504606846976L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				0L,
				1152921504606846976L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				0L,
				576460752303423488L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-4, new long[]
			{
				0L,
				0L,
				0L,
				36028797018963968L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				0L,
				576460752303423488L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				0L,
				1152921504606846976L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}));
			// Entry 2 gets q = 17. Here the basis [3][1] argument and z entry 3 are both built
			// from the one-limb array {17}, the same number as q.
			ExtremalOrdersLvl1.populateExtremal(ExtremalOrdersLvl1.EXTREMAL_ORDERS[2], 17, Ibz.fromMpLimbs(2, new long[]
			{
				-724382018065565484L,
				-5155389015593702983L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				-724382018065565484L,
				-5155389015593702983L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				-362191009032782742L,
				6645677529057924316L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(3, new long[]
			{
				-7661420294897894073L,
				-3992309234405569973L,
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(4, new long[]
			{
				4482592536189222727L,
				8709135594621229392L,
				0L,
				180143985094819840L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				-362191009032782742L,
				6645677529057924316L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				17L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-2, new long[]
			{
				-5650848853882159129L,
				967681732735692154L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				-724382018065565484L,
				-5155389015593702983L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(3, new long[]
			{
				-7661420294897894073L,
				-3992309234405569973L,
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				17L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}));
			// Entry 3 gets q = 37. Unlike entries 2 and 5, its basis [3][1] argument is built from
			// {4}, not from the q value.
			ExtremalOrdersLvl1.populateExtremal(ExtremalOrdersLvl1.EXTREMAL_ORDERS[3], 37, Ibz.fromMpLimbs(2, new long[]
			{
				4354885072484427234L,
				1699154399607885944L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				4354885072484427234L,
				1699154399607885944L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				2177442536242213617L,
				849577199803942972L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-2, new long[]
			{
				-5749829526451900294L,
				696713904238775946L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(4, new long[]
			{
				4406150214256792911L,
				357334859241046811L,
				-1495681951922396077L,
				19475025415656198L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				2177442536242213617L,
				849577199803942972L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				4L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				-4814026580093694337L,
				9415052759983458L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				4354885072484427234L,
				1699154399607885944L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-2, new long[]
			{
				-5749829526451900294L,
				696713904238775946L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				4L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}));
			// Entry 4 gets q = 41. Its basis [3][1] and z entry 3 arguments share the limb array
			// {8} with a negative first argument, where entries 2, 3, 5 and 6 pass a positive one.
			ExtremalOrdersLvl1.populateExtremal(ExtremalOrdersLvl1.EXTREMAL_ORDERS[4], 41, Ibz.fromMpLimbs(2, new long[]
			{
				-2435386294827831390L,
				3312766514232215758L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				-2435386294827831390L,
				3312766514232215758L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				8005678889440860113L,
				1656383257116107879L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				-3352180863731507914L,
				4959671606001328903L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-4, new long[]
			{
				-6871925147502757373L,
				7849219541882400188L,
				-4049285284472828404L,
				35150045872159968L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				8005678889440860113L,
				1656383257116107879L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-1, new long[]
			{
				8L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-2, new long[]
			{
				-2740403777417635697L,
				60483800073186937L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				-2435386294827831390L,
				3312766514232215758L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				-3352180863731507914L,
				4959671606001328903L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-1, new long[]
			{
				8L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}));
			// Entry 5 gets q = 53. Its denominator and basis [1][1] need three limbs, while basis
			// [1][3] uses four limbs, as it does in every call.
			ExtremalOrdersLvl1.populateExtremal(ExtremalOrdersLvl1.EXTREMAL_ORDERS[5], 53, Ibz.fromMpLimbs(3, new long[]
			{
				4035248295778162340L,
				8916752876225187452L,
				1L
			}), Ibz.fromMpLimbs(3, new long[]
			{
				4035248295778162340L,
				8916752876225187452L,
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				2017624147889081170L,
				-4764995598742182082L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-3, new long[]
			{
				5449665504882553827L,
				-2607322078918840644L,
				7L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(4, new long[]
			{
				716104854691433011L,
				-8937424703452532863L,
				-4L,
				180143985094819839L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				2017624147889081170L,
				-4764995598742182082L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				53L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				-8649882435665990797L,
				1367609721799599738L
			}), Ibz.fromMpLimbs(3, new long[]
			{
				4035248295778162340L,
				8916752876225187452L,
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-3, new long[]
			{
				5449665504882553827L,
				-2607322078918840644L,
				7L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				53L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}));
			// Entry 6 is the last index filled, with q = 97. Its basis [3][1] and z entry 3
			// arguments are built from {776} rather than from the q value.
			ExtremalOrdersLvl1.populateExtremal(ExtremalOrdersLvl1.EXTREMAL_ORDERS[6], 97, Ibz.fromMpLimbs(3, new long[]
			{
				-2109519030473752582L,
				-4456321265857419345L,
				15L
			}), Ibz.fromMpLimbs(3, new long[]
			{
				-2109519030473752582L,
				-4456321265857419345L,
				15L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(3, new long[]
			{
				-1054759515236876291L,
				-2228160632928709673L,
				7L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-3, new long[]
			{
				-6706109537639002858L,
				461435769309234507L,
				111L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(4, new long[]
			{
				-8886720359978766165L,
				-3449326117601058075L,
				-30L,
				1441151880758558719L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(3, new long[]
			{
				-1054759515236876291L,
				-2228160632928709673L,
				7L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				776L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(2, new long[]
			{
				535950283013496631L,
				-7889785166745276029L
			}), Ibz.fromMpLimbs(3, new long[]
			{
				-2109519030473752582L,
				-4456321265857419345L,
				15L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(-3, new long[]
			{
				-6706109537639002858L,
				461435769309234507L,
				111L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				776L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}), Ibz.fromMpLimbs(1, new long[]
			{
				1L
			}), Ibz.fromMpLimbs(0, new long[]
			{
				0L
			}));
		}

		/// <summary>
		/// Writes one order in place. b goes to a.q and c to the lattice denominator. d through s
		/// go into a.order.basis row by row, from [0][0] to [3][3]. t through x go into a.z as the
		/// denominator followed by four entries, and y through ad go into a.t the same way. Every
		/// Ibz field of a must already exist, because Ibz.copy is given the existing field rather
		/// than a new object. All 27 Ibz parameters share one type, so swapping two arguments
		/// compiles without error and puts values in the wrong cells.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void populateExtremal(QuatExtremalMaximalOrder a, int b, Ibz c, Ibz d, Ibz e, Ibz f, Ibz g, Ibz h, Ibz i, Ibz j, Ibz k, Ibz l, Ibz m, Ibz n, Ibz o, Ibz p, Ibz q, Ibz r, Ibz s, Ibz t, Ibz u, Ibz v, Ibz w, Ibz x, Ibz y, Ibz z, Ibz ab, Ibz ac, Ibz ad)
		{
			a.q = b;
			Ibz.copy(a.order.denom, c);
			// The basis is indexed [row][column], so d, e, f and g form row 0. The callers'
			// argument lists follow this row-major order.
			Ibz.copy(a.order.basis[0][0], d);
			Ibz.copy(a.order.basis[0][1], e);
			Ibz.copy(a.order.basis[0][2], f);
			Ibz.copy(a.order.basis[0][3], g);
			Ibz.copy(a.order.basis[1][0], h);
			Ibz.copy(a.order.basis[1][1], i);
			Ibz.copy(a.order.basis[1][2], j);
			Ibz.copy(a.order.basis[1][3], k);
			Ibz.copy(a.order.basis[2][0], l);
			Ibz.copy(a.order.basis[2][1], m);
			Ibz.copy(a.order.basis[2][2], n);
			Ibz.copy(a.order.basis[2][3], o);
			Ibz.copy(a.order.basis[3][0], p);
			Ibz.copy(a.order.basis[3][1], q);
			Ibz.copy(a.order.basis[3][2], r);
			Ibz.copy(a.order.basis[3][3], s);
			// Every caller passes the same limbs here as for c, so z ends up with the same
			// denominator value as the order.
			Ibz.copy(a.z.snd, t);
			Ibz.copy(a.z.sne[0], u);
			Ibz.copy(a.z.sne[1], v);
			Ibz.copy(a.z.sne[2], w);
			Ibz.copy(a.z.sne[3], x);
			Ibz.copy(a.t.snd, y);
			Ibz.copy(a.t.sne[0], z);
			Ibz.copy(a.t.sne[1], ab);
			Ibz.copy(a.t.sne[2], ac);
			Ibz.copy(a.t.sne[3], ad);
		}

		/// <summary>
		/// Private and empty, so no instance can be created from outside; nothing in this class
		/// creates one either.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ExtremalOrdersLvl1()
		{
		}

		/// <summary>
		/// Runs once, before any static member is first used. Order matters: the array must exist
		/// and slots 1 to 6 must hold objects before populateAlternates writes into them. If any
		/// step throws, the runtime raises TypeInitializationException, and later use of the class
		/// fails for the rest of the process.
		/// </summary>
		static ExtremalOrdersLvl1()
		{
			ExtremalOrdersLvl1.QUAT_PRIME_COFACTOR = Ibz.fromMpLimbs(4, new long[]
			{
				65L,
				0L,
				0L,
				576460752303423488L
			});
			// Sized with the literal 7, which matches NUM_EXTREMAL_ORDERS.
			ExtremalOrdersLvl1.EXTREMAL_ORDERS = new QuatExtremalMaximalOrder[7];
			ExtremalOrdersLvl1.EXTREMAL_ORDERS[0] = new QuatExtremalMaximalOrder();
			// Entry 0 is not filled from literals here; it is passed to
			// Normeq.lattice00SetExtremal right after allocation.
			Normeq.lattice00SetExtremal(ExtremalOrdersLvl1.EXTREMAL_ORDERS[0]);
			int num = 1;
			// Allocates entries 1 to 6. num starts at 1 because entry 0 already exists, and the
			// loop exits once num reaches 7, so it creates six objects.
			for (;;)
			{
				bool flag = !(num < 7);
				if (flag)
				{
					break;
				}
				ExtremalOrdersLvl1.EXTREMAL_ORDERS[num] = new QuatExtremalMaximalOrder();
				num++;
			}
			// Must come after the loop, because populateExtremal writes into fields of existing
			// entries and would fail on a null slot.
			ExtremalOrdersLvl1.populateAlternates();
			// Both assignments copy references, so after them entry 0 and its order are reachable
			// under more than one name.
			ExtremalOrdersLvl1.STANDARD_EXTREMAL_ORDER = ExtremalOrdersLvl1.EXTREMAL_ORDERS[0];
			ExtremalOrdersLvl1.MAXORD_O0 = ExtremalOrdersLvl1.EXTREMAL_ORDERS[0].order;
			ExtremalOrdersLvl1.UNUSED_ALG_REF = ClassLiteral<QuatAlg>.Value;
		}
	}
}
