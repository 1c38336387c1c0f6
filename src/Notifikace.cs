/*
 * Schedules a local notification zaKolikMinut minutes from now with badge number 1, and separately
 * clears the badge along with the received local notifications.
 */
using UnityEngine;
using System;

public static class Notifikace {

    //za kolik minut je free srdce
    public static int zaKolikMinut = 30;

    public static void NastavNotifikaci() {
        LocalNotification notifikace = new LocalNotification();
        // Uses device local time, so with the default 30 it fires half an hour after the call.
        notifikace.fireDate = DateTime.Now.AddMinutes(zaKolikMinut);
        notifikace.alertBody = "Your free heart is ready!";
        notifikace.applicationIconBadgeNumber = 1;
        NotificationServices.ScheduleLocalNotification(notifikace);
    }

    public static void SmazIconBadge() {
        //notifikace s -1 smaze cislo na ikonce
        LocalNotification notifikace = new LocalNotification();
        notifikace.applicationIconBadgeNumber = -1;
        NotificationServices.PresentLocalNotificationNow(notifikace);
        // Clears the received notifications, including the one just presented.
        NotificationServices.ClearLocalNotifications();
    }
}
