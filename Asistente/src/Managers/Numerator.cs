/*
 * Produces numbered names through one shared instance. Each base string keeps its own counter, so
 * repeated calls with "View" give "View1" and then "View2". Names and LastNumbers are parallel
 * lists indexed together, and Reset replaces both lists, which restarts every counter.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Asistente.Managers
{
    public class Numerator
    {
        static Numerator _instance;

        List<string> Names = new List <string>();
        List<int> LastNumbers = new List<int>();

        private Numerator()
        {
                
        }

        public static Numerator Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Numerator();
                }
                return _instance;
            }
        }
        public string GetName(string name)
        {
            int index = Names.IndexOf(name);
            if (index < 0)
            {
                // A new name takes the next index in both lists and starts its counter at 0, so
                // the first result ends in 1.
                index = Names.Count;
                Names.Add(name);
                LastNumbers.Add(0);
            }

            LastNumbers[index]++;
            return name + LastNumbers[index];
        }

        public string GetName(MemberInfo type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            return GetName(type.Name);
        }

        public void Reset()
        {
            Names = new List<string>();
            LastNumbers = new List<int>();
        }
    }
}
