public enum SoccerPlayerType
{
    STRIKER,
    DEFENDER,
    GOALKEEPER,
    ATTACK_DIAGONAL
}
