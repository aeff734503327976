/*
 * Keeps a float in memory only as a key-transformed value. A random key is drawn per instance, and
 * the transform is reversed by the implicit conversion to float on each read. Operators decode
 * their operands, compute plain float results and wrap each result in a new LCFloat with its own
 * key. A key whose unionFloat is 0 marks a default value, which reads as 0.
 */
using System;
using UnityEngine;

namespace LC
{
public struct LCFloat
{
	/// <summary>
	/// The key is drawn once per instance. Its unionFloat doubles as the constructed flag that
	/// IsGeneraSecurityKey tests.
	/// </summary>
	private LCUnion securityKey;
	private LCUnion securityValue;
	
	public LCFloat(float normalValue)
	{
		securityKey = new LCUnion();
		securityValue = new LCUnion();
		
		// securityKey Genera 가 정상적으로 되지 않았을 경우 계속 securityKey 생성을 시도함.
		while (securityKey.unionFloat == (float)0) {
			// The draw is repeated while Random.value yields 0, so a constructed LCFloat never
			// shares the zero key of default(LCFloat).
			securityKey.unionFloat = UnityEngine.Random.value;
			securityKey.unionFloat2 = UnityEngine.Random.value;
		}

		securityValue.unionFloat = Encrypt(normalValue, securityKey);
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
	
	private static float Encrypt(float normalValue, LCUnion securityKey)
	{
		LCUnion unionValue = new LCUnion();
		
		unionValue.unionFloat = normalValue;

		// The steps are NOT and XOR with the key's unionUInt and unionUInt2. Because ~(x ^ k)
		// equals (~x) ^ k, Decrypt applies the same steps and gets the original bits back.
		unionValue.unionUInt = ~(unionValue.unionUInt ^ securityKey.unionUInt);
		unionValue.unionUInt2 = ~ unionValue.unionUInt2 ^ securityKey.unionUInt2;
		
		return unionValue.unionFloat;
	}
	
	
	private static float Decrypt(float encryptValue, LCUnion securityKey)
	{
		LCUnion unionValue = new LCUnion();
		
		unionValue.unionFloat = encryptValue;

		unionValue.unionUInt = ~ unionValue.unionUInt ^ securityKey.unionUInt;
		unionValue.unionUInt2 = ~(unionValue.unionUInt2 ^ securityKey.unionUInt2);
		
		return unionValue.unionFloat;
	}
	
	////////////////////////////////////////////////////////////////////////////////
	/// Object Override Function
	///
	
	public override string ToString()
	{
		return ((float)this).ToString();
	}
	
	/// <summary>
	/// Compares the decoded values, so equal values under different keys are Equals.
	/// </summary>
	public override bool Equals(object obj)
	{
		return obj is LCFloat && ((float)this).Equals((float)(LCFloat)obj);
	}
	
	public override int GetHashCode()
	{
		return ((float)this).GetHashCode();
	}
	
	////////////////////////////////////////////////////////////////////////////////
	/// Operator
	///
	
	public static implicit operator float(LCFloat lcValue)
	{
		// An all-zero key means the struct was never constructed, for example a fresh array
		// element, and it decodes to 0.
		if (lcValue.IsGeneraSecurityKey() == false) {
			lcValue.GeneraSecurityKey();
			return 0;
		}
		
		// key와 value로 부터 생성해냄.
		return Decrypt(lcValue.securityValue.unionFloat, lcValue.securityKey);
	}
	
	public static implicit operator LCFloat(float normalValue)
	{
		return new LCFloat(normalValue);
	}
	
	
	public static LCFloat operator +(LCFloat lcValueA, LCFloat lcValueB)
	{
		
		return new LCFloat((float)lcValueA + (float)lcValueB);
	}
	
	public static LCFloat operator -(LCFloat lcValueA, LCFloat lcValueB)
	{
		return new LCFloat((float)lcValueA - (float)lcValueB);
	}
	
	public static LCFloat operator *(LCFloat lcValueA, LCFloat lcValueB)
	{
		return new LCFloat((float)lcValueA * (float)lcValueB);
	}
	
	public static LCFloat operator /(LCFloat lcValueA, LCFloat lcValueB)
	{
		// Float division by zero returns Infinity or NaN and does not throw.
		return new LCFloat((float)lcValueA / (float)lcValueB);
	}
	
	public static LCFloat operator ++(LCFloat lcValueA)
	{
		// The sum is float arithmetic, so at 16777216 adding 1 leaves the value unchanged, because
		// 16777217 has no exact float form.
		return new LCFloat((float)lcValueA + 1);
	}
	
	public static LCFloat operator --(LCFloat lcValueA)
	{
		return new LCFloat((float)lcValueA - 1);
	}
	
	public static bool operator ==(LCFloat lcValueA, LCFloat lcValueB)
	{
		// This compares decoded floats with ==, so NaN is never equal to NaN here, even though
		// Equals reports true for it.
		return (float)lcValueA == (float)lcValueB;
	}
	
	public static bool operator !=(LCFloat lcValueA, LCFloat lcValueB)
	{
		return !((float)lcValueA == (float)lcValueB);
	}
}
}
