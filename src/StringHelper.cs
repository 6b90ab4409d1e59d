/*
 * Writes or reads a whole text file called name inside directory path, joined with a forward
 * slash.
 */
using UnityEngine;
using System.IO;

public class StringHelper {
	
	public static void SaveString(string path, string name, string value){
		string filePath=path+"/"+name;
			
		FileStream fs;
		// FileMode.Create makes a new file or truncates an existing one, so each save replaces the
		// previous content.
		fs = new FileStream( filePath, FileMode.Create, FileAccess.Write );
		
		StreamWriter sw;
		sw = new StreamWriter( fs );
		sw.Write( value );
		sw.Close();
		fs.Close();
	}
	
	public static string LoadString(string path, string name){
		string filePath=path+"/"+name;
		// A missing file returns an empty string, the same result an empty file gives.
		if( File.Exists( filePath ) == true ){
			
			FileStream fs;
			fs = new FileStream( filePath, FileMode.Open, FileAccess.Read );
			
			StreamReader sr;
			sr = new StreamReader( fs );
			
			string value=string.Empty;
			value = sr.ReadToEnd();
			
			sr.Close();
			fs.Close();
			
			return value;
		}
		return string.Empty;
	}
}
