/// <summary>
/// Holds the current mission type, which is NormalPickPatientMission until it is set.
/// </summary>
public enum MissionType {
    NormalPickPatientMission,
    EndlessPickPatientMission
}

public class MissionManager {
    public MissionType CurMissionType { get; set; }
}
