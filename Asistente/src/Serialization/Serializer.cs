/*
 * Reads and writes the Application model as XML files, writes given HTML text to a file, and
 * offers save and open dialogs that return a chosen path or null. The XmlSerializer receives every
 * type in this assembly that implements IElement, so objects of derived types held in base-typed
 * members can be written and read back. Failures are caught and shown in a message box.
 * Deserialize then returns null, and the other methods return nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using Asistente.Model.General;
using Asistente.Model.Representation;
using Microsoft.Win32;
using Asistente.Managers;
using Application = Asistente.Model.Representation.Application;

namespace Asistente.Serialization
{
    public class Serializer
    {
        
        static Serializer instance = new Serializer();
        public static Serializer Instance
        {
            get
            {
                if (instance == null) 
                    instance = new Serializer();
                return instance;
            }
        }

        /// <summary>
        /// Collects every type assignable to IElement except the interface itself, including
        /// abstract classes such as Panel. Types outside the executing assembly are not found.
        /// </summary>
        private static List<Type> GetDerivedTypesList()
        {
            Type desiredType = typeof(IElement);

            List<Type> result = new List<Type>();
            
            foreach (Type t in Assembly.GetExecutingAssembly().GetTypes())
            {
                if (t != desiredType && desiredType.IsAssignableFrom(t))
                {
                    result.Add(t);
                }
            }
            
            return result;
        }

        public void Serialize(Application app, string path)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Application), GetDerivedTypesList().ToArray());
                // FileMode.Create replaces the contents of an existing file.
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    serializer.Serialize(fs, app);
                }
            }
            catch (Exception)
            {
                ShowError("An Error ocurred during Serialization.\n The measurment data will not be saved.", "Export Error");
            }
        }

        /// <summary>
        /// StreamWriter(path) creates the file or overwrites it, and the text is written unchanged.
        /// </summary>
        public void SaveHTML(string text, string path)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(path))
                {
                    sw.Write(text);
                }
            }
            catch (Exception)
            {
                ShowError("An Error ocurred during saving.", "Saving Error");
            }
        }        

        public Application Deserialize(string path)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Application), GetDerivedTypesList().ToArray());
                // With DTDs prohibited and no resolver set, a file containing a DTD fails to load
                // and goes to the error message, and no external resource is fetched.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (FileStream fs = new FileStream(path, FileMode.Open))
                using (XmlReader reader = XmlReader.Create(fs, settings))
                {
                    return serializer.Deserialize(reader) as Application;
                }
            }
            catch (Exception)
            {
                ShowError("An error ocurred during Deserialization.\nThe measurement data will not be loaded.", "Import Error");
            }
            // This is reached only after an error has been shown, so callers must check for null
            // before using the result.
            return null;
        }

        public string SaveFileDialog()
        {
            // Create SaveFileDialog
            SaveFileDialog dlg = new SaveFileDialog();
            // The suggested name comes from Numerator, and the user may change it.
            dlg.FileName = Numerator.Instance.GetName("File");
            // Set filter for file extension and default file extension
            dlg.DefaultExt = ".xml";
            dlg.Filter = "Text documents (.xml)|*.xml";

            // Display SaveFileDialog by calling ShowDialog method
            bool? result = dlg.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true, meaning the user
            // confirmed a file, yields a path; cancelling returns null.
            if (result == true)
            {
                return dlg.FileName;
            }
            else return null;

        }


        public string SaveHtmlDialog()
        {
            // Create SaveFileDialog
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = Numerator.Instance.GetName("File");
            // Set filter for file extension and default file extension
            dlg.DefaultExt = ".html";
            // The filter shows all files, while DefaultExt appends .html when the user types a
            // name without an extension.
            dlg.Filter = "All files (*.*)|*.*";

            // Display SaveFileDialog by calling ShowDialog method
            bool? result = dlg.ShowDialog();
            if (result == true)            
                return dlg.FileName;            
            else return null;

        }


        public string OpenFileDialog()
        {
            // Create OpenFileDialog
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.FileName = Numerator.Instance.GetName("File");
            // Set filter for file extension and default file extension
            dlg.DefaultExt = ".xml";
            dlg.Filter = "Text documents (.xml)|*.xml";

            // Display OpenFileDialog by calling ShowDialog method
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                return dlg.FileName;
            }
            else return null;

        }

        public void ShowError(string errorDescription, string title)
        {
            // MessageBox.Show blocks until the user closes it, and every catch block in this class
            // reports through here.
            MessageBox.Show(errorDescription, title);
        }
        
    }
}
