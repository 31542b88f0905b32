/*
 * Looks up a texture's size in a "textureInfo" resource of UTF-16 JSON, loaded once in the static
 * constructor. The size is reported scaled so that neither side exceeds 1024, keeping the aspect
 * ratio. Paths are lower-cased before lookup, so the keys under "texture" must be lower case.
 * Unknown paths give 0.
 */
using UnityEngine;

public class Texture2DExt {

    static string _textureInfoFile;
    
    static Texture2DExt()
    {
        _textureInfoFile = "textureInfo";
        TextAsset ta = Resources.Load( _textureInfoFile ) as TextAsset;
        // If the resource is missing, empty objects are used, so every lookup finds nothing and
        // returns 0.
        if( ta != null )
        {
            byte[] bytes = ta.bytes;
            string js = System.Text.Encoding.Unicode.GetString( bytes );
            _jso = new JSONObject( js );
            _jsoTexture = _jso.GetField( "texture" );
        }
        else
        {
            _jso = new JSONObject();
            _jsoTexture = new JSONObject();
        }
    }

    private static JSONObject _jso;
    private static JSONObject _jsoTexture;
    
    private static JSONObject _findTexture( string sResourcePath )
    {
        if( _jsoTexture.HasField( sResourcePath ) )
        {
            return _jsoTexture[sResourcePath];
        }
        return null;
    }
    
    public static int WidthOrg( string sResourcePath )
    {
        sResourcePath = sResourcePath.ToLower();
        JSONObject jo = _findTexture( sResourcePath );
        
        if( jo != null )
        {
            if( jo.HasField( "width" ) )
            {
                int width = 0;
                int height = 0;

                int ow = (int)(jo["width"].n);
                int oh = (int)(jo["height"].n);

                _fixXY( 1024, ow, oh, ref width, ref height );

                return width;
            }
        }

        return 0;
    }
    
    public static int HeightOrg( string sResourcePath )
    {
        sResourcePath = sResourcePath.ToLower();
        JSONObject jo = _findTexture( sResourcePath );
        
        if( jo != null )
        {
            if( jo.HasField( "height" ) )
            {
                int width = 0;
                int height = 0;
                int ow = (int)( jo["width"].n );
                int oh = (int)( jo["height"].n );

                _fixXY( 1024, ow, oh, ref width, ref height );

                return height;
            }
        }

        return 0;
    }

    private static void _fixXY( int imax, int w, int h, ref int fw, ref int fh )
    {
        // When both sides are under 1024 they are kept as they are. Otherwise the longer side
        // becomes 1024 and the other scales by the same rate, truncated. Example: 2048x1000 gives
        // rate 0.5 and 1024x500, while a 1024x1024 square stays 1024x1024.
        if( w < imax && h < imax )
        {
            fw = w;
            fh = h;
        }
        else
        {
            if( w >= h )
            {
                float rate = ( float )imax / w;
                fw = imax;
                fh = ( int )( h * rate );
            }

            if( w < h )
            {
                float rate = ( float )imax / h;
                fh = imax;
                fw = ( int )( w * rate );
            }
        }
    }
}
