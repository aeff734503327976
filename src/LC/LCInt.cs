/*
 * Stores an int only after a bitwise transform with a random per-instance key, and the implicit
 * conversion to int decodes it on each read. Arithmetic and comparisons decode both sides, work on
 * plain ints and re-encode results under a fresh key. A default LCInt has a zero key and reads as
 * 0.
 */
using System;
using UnityEngine;

namespace LC
{
public struct LCInt
{
	/// <summary>
	/// The key is random per instance. A nonzero unionFloat separates a constructed LCInt from
	/// default(LCInt).
	/// </summary>
	private LCUnion securityKey;
	private LCUnion securityValue;
	
	public LCInt(int normalValue)
	{
		securityKey = new LCUnion();
		securityValue = new LCUnion();
		
		// securityKey Genera 가 정상적으로 되지 않았을 경우 계속 securityKey 생성을 시도함.
		while (securityKey.unionFloat == (float)0) {
			// Redrawing until unionFloat is nonzero covers Random.value returning 0.
			securityKey.unionFloat = UnityEngine.Random.value;
			securityKey.unionFloat2 = UnityEngine.Random.value;
		}
		securityValue.unionInt = Encrypt(normalValue, securityKey);
	}
	
	private void GeneraSecurityKey()
	{
		// securityKey Genera 가 정상적으로 되지 않았을 경우 계속 securityKey 생성을 시도함.
		while (securityKey.unionFloat == (float)0) {
			securityKey.unionFloat = UnityEngine.Random.value;
			securityKey.unionFloat2 = UnityEngine.Random.value;
		}
	}
	
	private bool IsGeneraSecurityKey()
	{
		if (securityKey.unionFloat == (float)0) {
			return false;
		} else {
			return true;
		}
	}
	
	private static int Encrypt(int normalValue, LCUnion securityKey)
	{
		LCUnion unionValue = new LCUnion();
		
		unionValue.unionInt = normalValue;
		// ~(x ^ k) equals (~x) ^ k, so Decrypt repeats the same bit steps to restore the value.
		// For example, 0101 with key 0011 stores 1001 and decodes back to 0101.
		unionValue.unionUInt = ~(unionValue.unionUInt ^ securityKey.unionUInt);
		unionValue.unionUInt2 = ~ unionValue.unionUInt2 ^ securityKey.unionUInt2;
		
		return unionValue.unionInt;
	}
	
	
	private static int Decrypt(int encryptValue, LCUnion securityKey)
	{
		LCUnion unionValue = new LCUnion();
		
		unionValue.unionInt = encryptValue;
		unionValue.unionUInt = ~ unionValue.unionUInt ^ securityKey.unionUInt;
		unionValue.unionUInt2 = ~(unionValue.unionUInt2 ^ securityKey.unionUInt2);
		
		return unionValue.unionInt;
	}
	
	////////////////////////////////////////////////////////////////////////////////
	/// Object Override Function
	///
	
	public override string ToString()
	{
		return ((int)this).ToString();
	}
	
	/// <summary>
	/// Compares the decoded values, so equal ints under different keys are Equals.
	/// </summary>
	public override bool Equals(object obj)
	{
		return obj is LCInt && ((int)this).Equals((int)(LCInt)obj);
	}
	
	public override int GetHashCode()
	{
		// This hashes the decoded int to match Equals, so LCInts holding 5 under different keys
		// land in the same dictionary bucket.
		return ((int)this).GetHashCode();
	}
	
	////////////////////////////////////////////////////////////////////////////////
	/// Creator
	///
	
	public static implicit operator int(LCInt lcValue)
	{
		// An all-zero key means the struct was never constructed, for example an unassigned field,
		// and it reads as 0.
		if (lcValue.IsGeneraSecurityKey() == false) {
			lcValue.GeneraSecurityKey();
			return 0;
		}
		
		// key와 value로 부터 생성해냄.
		return Decrypt(lcValue.securityValue.unionInt, lcValue.securityKey);
	}
	
	public static implicit operator LCInt(int normalValue)
	{
		return new LCInt(normalValue);
	}
	
	////////////////////////////////////////////////////////////////////////////////
	/// Operator
	///
	
	public static LCInt operator +(LCInt lcValueA, LCInt lcValueB)
	{
		
		// In the default unchecked context, int.MaxValue + 1 wraps to int.MinValue before being
		// re-encoded.
		return new LCInt((int)lcValueA + (int)lcValueB);
	}
	
	public static LCInt operator -(LCInt lcValueA, LCInt lcValueB)
	{
		return new LCInt((int)lcValueA - (int)lcValueB);
	}
	
	public static LCInt operator *(LCInt lcValueA, LCInt lcValueB)
	{
		return new LCInt((int)lcValueA * (int)lcValueB);
	}
	
	public static LCInt operator /(LCInt lcValueA, LCInt lcValueB)
	{
		// Integer division truncates toward zero, so 7 / 2 gives 3 and -7 / 2 gives -3. A zero
		// divisor throws DivideByZeroException.
		return new LCInt((int)lcValueA / (int)lcValueB);
	}
	
	public static LCInt operator ++(LCInt lcValueA)
	{
		return new LCInt((int)lcValueA + 1);
	}
	
	public static LCInt operator --(LCInt lcValueA)
	{
		return new LCInt((int)lcValueA - 1);
	}
	
	public static bool operator ==(LCInt lcValueA, LCInt lcValueB)
	{
		return (int)lcValueA == (int)lcValueB;
	}
	
	public static bool operator !=(LCInt lcValueA, LCInt lcValueB)
	{
		return !((int)lcValueA == (int)lcValueB);
	}
}
}
