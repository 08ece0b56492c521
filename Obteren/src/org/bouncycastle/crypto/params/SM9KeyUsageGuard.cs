/*
 * Keeps one shared usage record for each pair of byte arrays, keyed by their SM3 digest. The first
 * caller to claim a record fixes a nonzero usage value on it, and every later caller reads that
 * value back. recordFor hands out the single matching record from a weak map. claim moves that
 * record to the front of a list with a sentinel head, capped at 1024 entries, which holds recently
 * claimed records strongly so the weak map cannot drop them. Both entry points lock the same class
 * monitor, which also guards touch and unlink; isOn reports whether the override property leaves
 * the guard enabled.
 */
using System;
using System.Runtime.CompilerServices;

using ikvm.@internal;

using @java.lang;
using java.lang.@ref;

using org.bouncycastle.asn1;
using org.bouncycastle.crypto.@params;
using org.bouncycastle.crypto.digests;
using org.bouncycastle.jcajce.spec;
using org.bouncycastle.math.ec.sm9;
using org.bouncycastle.util;

using @javax.security;

namespace org.bouncycastle.crypto.@params
{
	[global::IKVM.Attributes.SourceFile("org/bouncycastle/crypto/params/SM9KeyUsageGuard.java")]
	internal sealed class SM9KeyUsageGuard : java.lang.Object
	{
		private const bool ALLOW_MULTI_USE_DEFAULT = false;
		
		/// <summary>
		/// Cap on the recent list; touch compares recentCount against the same value, 1024.
		/// </summary>
		internal const int RECENT = 1024;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static java.util.WeakHashMap records = new java.util.WeakHashMap();

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static global::org.bouncycastle.crypto.@params.SM9KeyUsageGuard.Record recent = new global::org.bouncycastle.crypto.@params.SM9KeyUsageGuard.Record();

		/// <summary>
		/// Number of records linked into the list, not counting the sentinel; touch increments it
		/// and unlink decrements it.
		/// </summary>
		private static int recentCount;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void initialize()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool isOn()
		{
			// With the default false, this returns true until the allow_multi_use override is set.
			return !global::org.bouncycastle.util.Properties.isOverrideSet("org.bouncycastle.sm9.allow_multi_use", ALLOW_MULTI_USE_DEFAULT);
		}
		
		/// <summary>
		/// Returns the usage already stored on the record, or first stores b if the record is
		/// unclaimed (usage 0): claim(r, 1) on a fresh record returns 1, and a later claim(r, 2)
		/// still returns 1. Passing b = 0 leaves the record unclaimed. Every call, including one
		/// that only reads back, moves the record to the head of the recent list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int claim(global::org.bouncycastle.crypto.@params.SM9KeyUsageGuard.Record a, int b)
		{
			global::System.Threading.Monitor.Enter(global::ikvm.@internal.ClassLiteral<global::org.bouncycastle.crypto.@params.SM9KeyUsageGuard>.Value);
			try
			{
				touch(a);
				if (a.usage == 0)
				{
					a.usage = b;
				}
				return a.usage;
			}
			finally
			{
				global::System.Threading.Monitor.Exit(global::ikvm.@internal.ClassLiteral<global::org.bouncycastle.crypto.@params.SM9KeyUsageGuard>.Value);
			}
		}
		
		/// <summary>
		/// Builds a candidate Record from the digest and returns the already-mapped record with an
		/// equal fingerprint if its weak reference still resolves, otherwise registers the
		/// candidate. Equal inputs therefore yield the same object while it stays reachable, so a
		/// usage set by claim is shared. The record is not linked into the recent list until claim
		/// runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static SM9KeyUsageGuard.Record recordFor(byte[] a, byte[] b)
		{
			SM9KeyUsageGuard.Record record = new SM9KeyUsageGuard.Record(fingerprint(a, b));
			global::System.Threading.Monitor.Enter(global::ikvm.@internal.ClassLiteral<global::org.bouncycastle.crypto.@params.SM9KeyUsageGuard>.Value);
			try
			{
				global::java.lang.@ref.WeakReference weakReference = (global::java.lang.@ref.WeakReference)records.get(record);
				// The weak reference can be cleared while the map entry remains; a null here falls
				// through to registering the fresh candidate.
				global::org.bouncycastle.crypto.@params.SM9KeyUsageGuard.Record record2 = ((weakReference != null) ? ((global::org.bouncycastle.crypto.@params.SM9KeyUsageGuard.Record)((global::java.lang.@ref.Reference)weakReference).get()) : null);
				if (record2 == null)
				{
					record2 = record;
					records.put(record2, new global::java.lang.@ref.WeakReference(record2));
				}
				return record2;
			}
			finally
			{
				global::System.Threading.Monitor.Exit(global::ikvm.@internal.ClassLiteral<global::org.bouncycastle.crypto.@params.SM9KeyUsageGuard>.Value);
			}
		}

		/// <summary>
		/// SM3 digest over a followed by b; a null array fails when its Length is read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] fingerprint(byte[] a, byte[] b)
		{
			SM3Digest sM3Digest = new SM3Digest();
			sM3Digest.update(a, 0, a.Length);
			sM3Digest.update(b, 0, b.Length);
			byte[] array = new byte[sM3Digest.getDigestSize()];
			sM3Digest.doFinal(array, 0);
			return array;
		}
		
		/// <summary>
		/// Moves a to the head of the list, unlinking it first if it is already linked (a linked
		/// record always has a non-null next). Only claim calls this, with the class monitor held.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void touch(SM9KeyUsageGuard.Record a)
		{
			if (a.next != null)
			{
				unlink(a);
			}
			a.next = recent.next;
			a.prev = recent;
			recent.next.prev = a;
			recent.next = a;
			// Linking a 1025th record evicts the tail, the least recently touched record, and
			// unlink brings the count back to 1024.
			if (++recentCount > 1024)
			{
				unlink(recent.prev);
			}
		}
		
		/// <summary>
		/// Splices a out and nulls its links so touch later treats it as unlinked; a must be
		/// linked, since both links are dereferenced.
		/// </summary>
		private static void unlink(SM9KeyUsageGuard.Record a)
		{
			a.prev.next = a.next;
			a.next.prev = a.prev;
			a.next = null;
			a.prev = null;
			recentCount--;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private SM9KeyUsageGuard()
		{
		}
		
		/// <summary>
		/// A fingerprint plus claim state and list links; equality and hash depend only on the
		/// fingerprint, so a fresh candidate matches an existing map key.
		/// </summary>
		[global::IKVM.Attributes.SourceFile("org/bouncycastle/crypto/params/SM9KeyUsageGuard.java")]
		internal sealed class Record : java.lang.Object
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
			private byte[] fingerprint;
			
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
			private int hash;
			
			/// <summary>
			/// 0 means unclaimed; otherwise it holds the value fixed by the first claim.
			/// </summary>
			internal int usage;
			
			internal global::org.bouncycastle.crypto.@params.SM9KeyUsageGuard.Record next;

			internal global::org.bouncycastle.crypto.@params.SM9KeyUsageGuard.Record prev;
			
			/// <summary>
			/// Builds the sentinel: no fingerprint, and links pointing at itself so insertion into
			/// an empty list needs no null checks.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal Record()
			{
				SM9KeyUsageGuard.Record record = this;
				usage = 0;
				fingerprint = null;
				hash = 0;
				next = this;
				prev = this;
			}
			
			/// <summary>
			/// next and prev stay null, marking the record as not in the list; the hash is computed
			/// once and the array is held, not copied.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal Record(byte[] a)
			{
				SM9KeyUsageGuard.Record record = this;
				usage = 0;
				fingerprint = a;
				hash = Arrays.hashCode(a);
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool equals(object a)
			{
				return ((a is SM9KeyUsageGuard.Record) && (Arrays.areEqual(fingerprint, ((SM9KeyUsageGuard.Record)a).fingerprint) ? 1 : 0) != 0) ? true : false;
			}
			
			public override int hashCode()
			{
				return hash;
			}
		}
	}
}
