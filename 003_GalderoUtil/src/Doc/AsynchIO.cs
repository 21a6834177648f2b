#region Using Directives
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;
#endregion

namespace Galdero.Util.Doc
{


/// <summary>
/// allDone is static, so every read chain in the process signals the same event. Once set, it stays
/// set until Reset is called.
/// </summary>
public class AsynchIO
  {
  #region Data
  // ManualResetEvent instances signal completion.
  //
  public static ManualResetEvent allDone = new ManualResetEvent(false);
  
  // Read 1KB at a time.
  //
  const int BUFFER_SIZE = 1024;
  #endregion

  #region Construction
  
  public AsynchIO() {}
  
  public Hash Save(DocStore doc)
    {
    if (doc.URI == null)
      return FileHelper.Err("fts_invalidfile_generic");
      
    return FileHelper.Err("fts_invalidfile_generic");
    }


  public Hash Load(DocStore doc)
    {
    if (doc.URI == null)
      return FileHelper.Err("fts_invalidfile_generic");

    return FileHelper.Err("fts_invalidfile_generic");
    }


  #endregion
  
  
  #region Methods

  /// <summary>
  /// Runs on a pool thread when the response arrives. It hands the same RequestState to
  /// ReadCallBack, so the buffer and collected text carry across callbacks.
  /// </summary>
  private static void RespCallback(IAsyncResult ar)
    {
    // Get the RequestState object from the async result.
    RequestState rs = (RequestState) ar.AsyncState;

    // Get the WebRequest from RequestState.
    WebRequest req = rs.Request;

    // Call EndGetResponse, which produces the WebResponse object
    //
    WebResponse resp = req.EndGetResponse(ar);

    //  Start reading data from the response stream.
    Stream responseStream = resp.GetResponseStream();

    // Store the response stream in RequestState to read
    // the stream asynchronously.
    rs.ResponseStream = responseStream;

    //  Pass rs.BufferRead to BeginRead. Read data into rs.BufferRead
    responseStream.BeginRead(rs.BufferRead,
      0, BUFFER_SIZE,
      new AsyncCallback(ReadCallBack),
      rs);
    return;
    }


  // Read the response stream chunk by chunk into the request state.
  private static void ReadCallBack(IAsyncResult asyncResult)
    {
    // Get the RequestState object from AsyncResult.
    RequestState rs = (RequestState)asyncResult.AsyncState;

    // Retrieve the ResponseStream that was set in RespCallback. 
    Stream responseStream = rs.ResponseStream;

    // Read rs.BufferRead to verify that it contains data.
    int read = responseStream.EndRead( asyncResult );
    // A read of 0 bytes means end of stream. Any other count starts the next BeginRead, so chunks
    // arrive one at a time, each on a later callback.
    if (read > 0)
      {
        // Prepare a Char array buffer for converting to Unicode.
      Char[] charBuffer = new Char[BUFFER_SIZE];

    // Convert byte stream to Char array.
      int len = rs.StreamDecode.GetChars(rs.BufferRead, 0, read, charBuffer, 0);


      // Append what's in the buffer to the already downloaded data.
      //
      rs.RequestData.Append( charBuffer, 0, len ); 


      // Continue reading data until responseStream.EndRead returns 0.
      //
      IAsyncResult ar = responseStream.BeginRead(
        rs.BufferRead, 0, BUFFER_SIZE,
        new AsyncCallback(ReadCallBack), rs);
      return;
      }
    else
      {
      if (rs.RequestData.Length > 0)
        {
        rs.RequestData.ToString();
        }

      // Close down the response stream.
      //
      responseStream.Close();

      // Set the ManualResetEvent so main thread can exit.
      //
      allDone.Set();
      }
    }
  #endregion

  }//class


/// <summary>
/// BufferSize must not be smaller than AsynchIO.BUFFER_SIZE, because BeginRead is asked for that
/// many bytes into BufferRead.
/// </summary>
public class RequestState
  {
  // This class stores the State of the request.
  //
  private const int BufferSize = 1024;
  
  public StringBuilder RequestData;
  
  public byte[] BufferRead;
  
  public WebRequest Request;
  
  public Stream ResponseStream;

  // Create Decoder for appropriate enconding type.
  //
  public Decoder StreamDecode = Encoding.UTF8.GetDecoder();

  public RequestState()
    {
    BufferRead = new byte[BufferSize];
    RequestData = new StringBuilder( String.Empty );
    Request = null;
    ResponseStream = null;
    }
  }

}

//############################################################## End file
