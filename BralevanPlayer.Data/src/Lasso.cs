/*
 * Holds writable static settings for a remote service: a key, a timeout, a base address and a user
 * name.
 */
using System;

namespace Bralevan.Player.Data
{
    public static class Lasso
    {
        public static string Key = "YOUR_LASSO_KEY";
        public static int Timeout = 30000;
        public static string Uri = "http://dmr.allmusic.com";
        public static string User = "YOUR_LASSO_USER";
    }
}
