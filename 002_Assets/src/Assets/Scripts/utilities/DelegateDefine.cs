/*
 * Declares shared callback signatures taking no parameters, one int or three ints, all returning
 * void.
 */
using UnityEngine;

public class DelegateType 
{
    public delegate void VoidDelegate();
    public delegate void VoidDelegateI1(int param1);
    public delegate void VoidDelegateI3(int param1, int param2, int param3);
}
