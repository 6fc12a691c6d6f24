/*
 * Bit flags for external integrations, with one bit each from bit 0 (Financials) to bit 13 (P4W),
 * so values combine with bitwise OR. All, O365 and Syncable are precomputed masks, and O365 covers
 * bits 6 to 9.
 */
using System;

namespace CalreLio.ProjectPublisher.API.Client.Models
{
    [Flags]
    public enum PPMIntegrations
    {
        None = 0,
        Financials = 0b00_00_00_00_00_00_00_01,
        TimeTracker = 0b00_00_00_00_00_00_00_10,
        VSTS = 0b00_00_00_00_00_00_01_00,
        Jira = 0b00_00_00_00_00_00_10_00,
        File = 0b00_00_00_00_00_01_00_00,
        Spo = 0b00_00_00_00_00_10_00_00,
        O365Planner = 0b00_00_00_00_01_00_00_00,
        O365User = 0b_00_00_00_00_10_00_00_00,
        O365Group = 0b00_00_00_01_00_00_00_00,
        O365TeamsChannel = 0b00_00_00_10_00_00_00_00,
        MondayCom = 0b00_00_01_00_00_00_00_00,
        Smartsheet = 0b00_00_10_00_00_00_00_00,
        MPPFile = 0b00_01_00_00_00_00_00_00,
        P4W = 0b00_10_00_00_00_00_00_00,
        All = 0b__11_11_11_11_11_11_11,
        O365 = 0b_00_00_00_11_11_00_00_00,
        /// <summary>
        /// Syncable sets every bit except Financials, TimeTracker, File, O365User and
        /// O365TeamsChannel.
        /// </summary>
        Syncable = 0b__11_11_01_01_10_11_00
    };
}
