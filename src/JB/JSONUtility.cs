/*
 * Returns JSON text for a name. It prefers a file of that name in Application.persistentDataPath
 * and otherwise loads the bundled TextAsset at Resources path JB/ plus the name.
 */
using UnityEngine;
using System.IO;

namespace WelraVia.JB
{
    public static class JSONUtility
    {

        public static string GetJSON(string name)
        {
            string path = Application.persistentDataPath + "/" + name;
            if (File.Exists(path))
            {
                return File.ReadAllText(path);

            }
            else
            {
                return Resources.Load<TextAsset>("JB/" + name).text;
            }
        }
    }
}
