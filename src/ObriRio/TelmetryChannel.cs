namespace ObriRio
{
    /// <summary>
    /// Telemetry signal a button LED follows. The value is the row of the button-LED telemetry
    /// list and is saved in profiles (4.8 numbering: the flags start at 16).
    /// </summary>
    public enum TelmetryChannel
    {
        UNINITIALIZED = 0,
        WHEELSPIN = 1,
        WHEELLOCK = 2,
        ISINPIT = 3,
        ISPITLIMITERON = 4,
        ISABSINACTION = 5,
        ISTCINACTION = 6,
        ISDRSALLOWED = 7,
        ISDRSACTIVE = 8,
        ISP2PAVAILABLE = 9,
        ISP2PACTIVE = 10,
        ISLIGHTSON = 11,
        ISRAINLIGHTS = 12,
        ISFLASHINGLIGHTS = 13,
        ISINDICATORLEFT = 14,
        ISINDICATORRIGHT = 15,
        FLAGSALL = 16,
        FLAGRED = 17,
        FLAGYELLOW = 18,
        FLAGBLUE = 19,
        FLAGGREEN = 20,
        FLAGWHITE = 21,
        FLAGORANGE = 22,
    }
}
