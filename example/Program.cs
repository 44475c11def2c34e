// The start: the main menu's scene, run with the commands read from standard input (see README).
Scene scene = new Scene();
string line;

while (!scene.bEnded && (line = System.Console.ReadLine()) != null)
{
    scene.Run(line);
}
