using System;

namespace Asistente.Managers
{
    public class ErrorManager
    {
        static ErrorManager _instance = new ErrorManager();
        public static ErrorManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ErrorManager();
                return _instance;
            }
        }

        public int GetSizeError(int realValue, int errorValue)
        {
            // A zero real value returns 0 instead of dividing by zero. Integer division truncates
            // toward zero, so any error smaller than the real value gives 0.
            return realValue != 0 ? Math.Abs((errorValue - realValue) / realValue) : 0;
        }
    }
}
