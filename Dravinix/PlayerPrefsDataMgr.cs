/*
 * XFloat and XInt keep their values only in the form produced by Utils.EncodeInt and decode them
 * on each read; XFloat first scales its value to a fixed-point int with four decimal places.
 */
using UnityEngine;
using System;
using MyDebug;


[System.Serializable]
public class XFloat
{
    private int __value = -1;
    private const float FLOAT2INT = 10000f;
    private const float INT2FLAOT = 0.0001f;

    public XFloat()
    {

    }

    public XFloat(float initValue)
    {
        Value = initValue;
    }

    public float Value
    {
        get
        {
            return Utils.DecodeInt(__value) * INT2FLAOT;
        }
        set
        {
            // The cast truncates toward zero: 1.23456 becomes 12345 and reads back as 1.2345;
            // values beyond roughly ±214748 overflow the int.
            __value = Utils.EncodeInt((int)(value * FLOAT2INT));
        }
    }
}

[System.Serializable]
public class XInt
{
    private int __value = -1;

    public XInt()
    {

    }

    public XInt(int initValue)
    {
        Value = initValue;
    }

    public int Value
    {
        get
        {
            return Utils.DecodeInt(__value);
        }

        set
        {
            __value = Utils.EncodeInt(value);
        }
    }
}
