/*
 * Holds a double in memory only in transformed form. Each value gets a random key, and the
 * implicit conversion to double undoes a NOT-and-XOR transform with that key on every read. The
 * arithmetic and comparison operators decode both operands and compute on plain doubles. Each
 * result is a new struct with a fresh key.
 */
using System;
using UnityEngine;

namespace LC
{
public struct LCDouble
{
	/// <summary>
	/// This is a random per-instance key. A nonzero unionFloat is the only sign that the
	/// constructor built the struct.
	/// </summary>
	private LCUnion securityKey;
	private LCUnion securityValue;
	
	public LCDouble(double normalValue)
	{
		securityKey = new LCUnion();
		securityValue = new LCUnion();
		
		// securityKey Genera 가 정상적으로 되지 않았을 경우 계속 securityKey 생성을 시도함.
		while (securityKey.unionFloat == (float)0) {
			// Random.value can return 0, so the draw repeats until unionFloat is nonzero. That
			// keeps a constructed value distinguishable from default(LCDouble).
			securityKey.unionFloat = UnityEngine.Random.value;
			securityKey.unionFloat2 = UnityEngine.Random.value;
		}
		securityValue.unionDouble = Encrypt(normalValue, securityKey);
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
	
	private static double Encrypt(double normalValue, LCUnion securityKey)
	{
		LCUnion unionValue = new LCUnion();
		
		unionValue.unionDouble = normalValue;
		// ~(x ^ k) equals (~x) ^ k, so the same transform undoes itself. In four bits, x=0101 and
		// k=0011 give ~0110=1001, and Decrypt turns 1001 back into 0101.
		unionValue.unionUInt = ~(unionValue.unionUInt ^ securityKey.unionUInt);
		unionValue.unionUInt2 = ~ unionValue.unionUInt2 ^ securityKey.unionUInt2;
		
		return unionValue.unionDouble;
	}
	
	
	private static double Decrypt(double encryptValue, LCUnion securityKey)
	{
		LCUnion unionValue = new LCUnion();
		
		unionValue.unionDouble = encryptValue;
		unionValue.unionUInt = ~ unionValue.unionUInt ^ securityKey.unionUInt;
		unionValue.unionUInt2 = ~(unionValue.unionUInt2 ^ securityKey.unionUInt2);
		
		return unionValue.unionDouble;
	}
	
	////////////////////////////////////////////////////////////////////////////////
	/// Object Override Function
	///
	
	public override string ToString()
	{
		return ((double)this).ToString();
	}
	
	/// <summary>
	/// Compares the decoded values, so equal values under different keys are Equals.
	/// </summary>
	public override bool Equals(object obj)
	{
		return obj is LCDouble && ((double)this).Equals((double)(LCDouble)obj);
	}
	
	public override int GetHashCode()
	{
		return ((double)this).GetHashCode();
	}
	
	////////////////////////////////////////////////////////////////////////////////
	/// Creator
	///
	
	public static implicit operator double(LCDouble lcValue)
	{
		// A default(LCDouble), such as an unassigned field or array element, has an all-zero key
		// and reads as 0.0.
		if (lcValue.IsGeneraSecurityKey() == false) {
			lcValue.GeneraSecurityKey();
			return 0.0;
		}
		
		// key와 value로 부터 생성해냄.
		return Decrypt(lcValue.securityValue.unionDouble, lcValue.securityKey);
	}
	
	public static implicit operator LCDouble(double normalValue)
	{
		return new LCDouble(normalValue);
	}
	
	////////////////////////////////////////////////////////////////////////////////
	/// Operator
	///
	

	

	public static LCDouble operator +(LCDouble lcValueA, LCDouble lcValueB)
	{
		
		return new LCDouble((double)lcValueA + (double)lcValueB);
	}
	
	public static LCDouble operator -(LCDouble lcValueA, LCDouble lcValueB)
	{
		return new LCDouble((double)lcValueA - (double)lcValueB);
	}
	
	public static LCDouble operator *(LCDouble lcValueA, LCDouble lcValueB)
	{
		return new LCDouble((double)lcValueA * (double)lcValueB);
	}
	
	public static LCDouble operator /(LCDouble lcValueA, LCDouble lcValueB)
	{
		// Double rules apply: 1.0 / 0.0 gives Infinity and 0.0 / 0.0 gives NaN, with no exception.
		return new LCDouble((double)lcValueA / (double)lcValueB);
	}
	
	public static LCDouble operator ++(LCDouble lcValueA)
	{
		return new LCDouble((double)lcValueA + 1);
	}
	
	public static LCDouble operator --(LCDouble lcValueA)
	{
		return new LCDouble((double)lcValueA - 1);
	}
	
	public static bool operator ==(LCDouble lcValueA, LCDouble lcValueB)
	{
		// This compares decoded values with ==, so two NaN values are unequal here. Equals uses
		// double.Equals and treats them as equal.
		return (double)lcValueA == (double)lcValueB;
	}
	
	public static bool operator !=(LCDouble lcValueA, LCDouble lcValueB)
	{
		return !((double)lcValueA == (double)lcValueB);
	}
}
}
