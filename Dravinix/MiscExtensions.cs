/// <summary>
/// Maps a measured ping to a time gap for the current game mode, taking the 1v1 or 2v2 set of gaps
/// from the Photon parameters and returning 0.2 for any other mode.
/// </summary>
public static class MiscExtensions {
    public static float getSerializeviewGapByPing(this PhotonParamMgr target, int ping) {
        if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_1V1) {
            return getSerializeviewGapByPing1V1(target, ping);
        }
        else if (MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_2V2) {
            return getSerializeviewGapByPing2V2(target, ping);
        }

        return 0.2f;
    }

    public static float getSerializeviewGapByPing1V1(this PhotonParamMgr target, int ping) {
        // The tiers are tested from the largest threshold down, which assumes LagHuge ≥ LagHigh ≥
        // LagMiddle ≥ LagLow. LagHuge is a strict bound while the others are inclusive, so a ping
        // equal to LagHuge gets LagHighGap, and a ping equal to LagLow gets LagLowGap.
        if (ping > target.LagHuge) {
            return target.LagHugeGap;
        } else if (ping >= target.LagHigh) {
            return target.LagHighGap;
        } else if (ping >= target.LagMiddle) {
            return target.LagMiddleGap;
        } else if (ping >= target.LagLow) {
            return target.LagLowGap;
        } else {
            return target.LagLittleGap;
        }
    }

    public static float getSerializeviewGapByPing2V2(this PhotonParamMgr target, int ping) {
        // Uses the same tiers and boundaries as the 1v1 version but returns the 2V2 gap fields.
        if (ping > target.LagHuge) {
            return target.LagHugeGap2V2;
        } else if (ping >= target.LagHigh) {
            return target.LagHighGap2V2;
        } else if (ping >= target.LagMiddle) {
            return target.LagMiddleGap2V2;
        } else if (ping >= target.LagLow) {
            return target.LagLowGap2V2;
        } else {
            return target.LagLittleGap2V2;
        }
    }
}
