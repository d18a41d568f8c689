/*
 * Models a received push notification and the event argument that carries it along with two state
 * flags.
 */
namespace ObriMex.Models
{
    using System;
    using System.Collections.Generic;

    public class PushNotification
     {
      public int Id { get; set; }
      public String Title { get; set; }
      public String Body { get; set; }
      public int Badge { get; set; }
      /// <summary>
      /// Starts as an empty dictionary, so reads need no null check unless a caller assigns null.
      /// </summary>
      public Dictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
      public Boolean IsContentAvailablePresent {get; set; }
     }

    public class PushNotificationEventParam
    {
      public PushNotification PushNotification { get; set; }
      public Boolean NotificationOpenedByTouch { get; set; }
      public Boolean IsAppBackgrounded { get; set; }
    }
}
