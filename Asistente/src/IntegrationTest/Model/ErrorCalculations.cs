/*
 * Checks ErrorManager's two calculations through its shared instance: an integer size error, and a
 * clock time moved forward by the time one size unit takes.
 */
using System;
using NUnit.Framework;
using Asistente.Managers;

namespace Asistente.IntegrationTest.Model
{
    [TestFixture]
    public class ErrorCalculations
    {
        [Test]
        public void Identify_the_size_error()
        {
            // The computation is (20 - 60) / 60 = -40 / 60, which integer division truncates to 0,
            // so the absolute value is 0.
            int functionalSize = 60, errorSize = 20;
            int sizeError = ErrorManager.Instance.GetSizeError(functionalSize, errorSize);
            Assert.That(sizeError, Is.EqualTo(0));
        }

        [Test]
        public void Identify_the_time_error()
        {
            DateTime realTime = new DateTime();

            realTime = realTime.AddHours(10);
            realTime = realTime.AddMinutes(10);
            realTime = realTime.AddSeconds(20);

            int seconds = (int)realTime.TimeOfDay.TotalSeconds;

            int functionalSize = 20, unitPerHour = 2;

            // This is built from the default DateTime, as GetTimeError builds its own start, so
            // the dates match and only the time of day can differ.
            DateTime result = new DateTime();
            result = result.AddHours(10);
            result = result.AddMinutes(40);
            result = result.AddSeconds(20);
                        
            var timeError =
                ErrorManager.Instance.GetTimeError(realTime.Hour, realTime.Minute, realTime.Second,
                                                   functionalSize, unitPerHour);
            Assert.That(timeError, Is.EqualTo(result));

        }        
    }
}
