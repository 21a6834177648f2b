/*
 * Names the IMEX record types, which are the uppercased first tab field of each line, and gives
 * the field positions inside an EXPNS line. ImexParser uses these to read expense records.
 */
namespace Galdero.FilmTool
{
   public class ImexCodes
   {
      public const string IMEX   = "IMEX";
      public const string SUM    = "SUM";
      public const string SEC    = "SEC";
      public const string LINE   = "LINE";
      public const string EXPNS  = "EXPNS";
      public const string PCENV  = "PCENV";
      
      //  EXPENSE indexes here
      public const int EXPNS_NumRecs    = 20;
      /// <summary>
      /// Index 0 is the command field itself, for example "EXPNS".
      /// </summary>
      public const int EXPNS_Header     = 0;
      public const int EXPNS_AccountID  = 1;
      public const int EXPNS_Date       = 2;
      public const int EXPNS_Name       = 4;
      public const int EXPNS_Desc       = 5;
      public const int EXPNS_QtyTimesMulti   = 8;
      public const int EXPNS_Rate       = 10;
      public const int EXPNS_OTAmount   = 12;
      public const int EXPNS_FringePCT  = 13;
      public const int EXPNS_FringeAMT  = 14;
      public const int EXPNS_Subtotal   = 15;
      public const int EXPNS_BreakoutE1 = 16;
      public const int EXPNS_BreakoutE2 = 17;
      public const int EXPNS_BreakoutE3 = 18;
      public const int EXPNS_Multiplier = 19;
      /// <summary>
      /// Equal to EXPNS_NumRecs, one past the highest field index, 19.
      /// </summary>
      public const int EXPNS_Last       = 20;
      
      /// <summary>
      /// The protected constructor keeps the class from being instantiated except by a subclass.
      /// </summary>
      protected ImexCodes()
      {
      }
   }
}
