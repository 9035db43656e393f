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

        public DateTime GetTimeError(int hour, int minute, int second, int functionalSize, int unitPerHour)
        {
            // The real time plus the time that one unit of the functional size takes at
            // unitPerHour units an hour, so 10:10:20 at 2 units an hour gives 10:40:20. A zero
            // size has no unit to add and returns the real time.
            DateTime realTime = new DateTime().Add(new TimeSpan(hour, minute, second));
            return functionalSize != 0 ? realTime.AddHours(1.0 / unitPerHour) : realTime;
        }
    }
}
