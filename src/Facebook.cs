/*
 * Forwards post text and a path to a native _fbPost function that is linked into the app.
 */
using System.Runtime.InteropServices;

public sealed class Facebook {
    [DllImport ("__Internal")]
    private static extern void _fbPost(string str, string path);
    
    public static void Post(string str, string path) {
    	_fbPost(str, path);    
    }
}
