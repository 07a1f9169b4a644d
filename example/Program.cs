// The host's command line:
//   dotnet run --project example -- [--game DRAGONS_LAIR|DRAGONS_LAIR_2|SPACE_ACE] [--mobile] [--dev]
//                                   [--prefs FILE] [--seed N] [--difficulty CADET|CAPTAIN|ACE] [--mode Arcade|Home]
//                                   [--cabinet] [--first-move-only] [--replay-failed] < script
// The last five stand for what an options screen, not among the game's files, would set.
// The script comes on standard input, a command a line (see Host.Do).
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Define.CurrentGameType game = Define.CurrentGameType.DRAGONS_LAIR;
        bool mobile = false, dev = false;
        string prefs = "player.prefs";
        int seed = 0;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--game": game = (Define.CurrentGameType)Enum.Parse(typeof(Define.CurrentGameType), args[++i]); break;
                case "--mobile": mobile = true; break;
                case "--dev": dev = true; break;
                case "--prefs": prefs = args[++i]; break;
                case "--seed": seed = int.Parse(args[++i]); break;
                case "--difficulty": GameManager.CurrentDiffculty = (GameManager.Diffculty)Enum.Parse(typeof(GameManager.Diffculty), args[++i]); break;
                case "--mode": GameManager.CurrentGameMode = (GameManager.GameMode)Enum.Parse(typeof(GameManager.GameMode), args[++i]); break;
                case "--cabinet": GameManager.ShowingArcadeCabient = true; break;
                case "--first-move-only": SystemOptionSettings.OnlyDisplayFirstActionInput = true; break;
                case "--replay-failed": GameManager.ReplaySceneWhenFailed = true; break;
                default:
                    Console.Error.WriteLine("unknown option " + args[i]);
                    return 2;
            }
        }
        Host host = new Host(game, mobile, prefs, dev, seed);
        host.Echo = Console.WriteLine;
        host.Run(Console.In);
        return 0;
    }
}
