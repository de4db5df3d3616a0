/*
 * Callback with no parameters and no result, used for message box actions.
 */
namespace UIComm
{
    public delegate void VoidFunc();
}
