/*
 * Groups the result codes read from PhoneRegRes.iResult after phone registration; zero is success
 * and 1 to 4 are distinct outcomes.
 */
namespace NetComm
{
    public class CKeyWordsConstant
    {
        //手机注册结果
        public enum ePhoneRegCode
        {
            ePR_UserRegOk = 0,                  //注册成功
            ePR_UserTryRegTooManyTimes = 1,     //尝试次数过多
            ePR_SMSSendResDelay = 2,            //短信回执延迟
            eSR_ClientCanceled = 3,             //用户取消发送短信
            eSR_SendSMSFaild = 4,               //短信发送失败
        }
    }
}
