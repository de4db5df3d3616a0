/*
 * Message box whose Show overloads add, one step at a time, OK and cancel callbacks, a default-OK
 * flag and a clock. The default time and the default action can be set.
 */
namespace UIComm
{
    public interface IMsgBox
    {
        void Show(string msg);
        void Show(string msg, VoidFunc ok);
        void Show(string msg, VoidFunc ok, VoidFunc cancel);
        void Show(string msg, VoidFunc ok, VoidFunc cancell, bool defaultOK);
        void Show(string msg, VoidFunc ok, VoidFunc cancell, bool defaultOK, int clock);

        void SetDefTime(int iTime);
        bool IsVisible();

        void SetDefFun(VoidFunc pFun);
    }
}
