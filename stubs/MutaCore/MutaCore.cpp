// Stand-in for the game core MutaCore.dll, which this repository does not hold.
// A small C++ library with the entry points of src/gui/Itfc.cs (extern "C", cdecl, 0 = done),
// built as libMutaCore.so beside MutaGui.exe. Its folder is $MUTANOR_HOME (default ~/.mutanor).
#include <cctype>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <fstream>
#include <string>
#include <vector>
#include <sys/stat.h>

using namespace std;

struct Template { const char* name; int health, ap, vision; };
static const Template templates[] = { { "Brute", 30, 4, 2 }, { "Runner", 15, 6, 2 }, { "Seer", 12, 5, 3 } };
static const int templateCount = sizeof(templates) / sizeof(templates[0]);

struct Place { const char* name; int health, x, y, level; };
static const Place mutants[] = { { "Slime", 6, 1, 1, 0 }, { "Ghoul", 9, -2, 1, 0 }, { "Rat", 4, 2, -2, 0 },
	{ "Bat", 5, 0, 1, 1 }, { "Worm", 7, -1, -1, -1 } };

struct Actor { int id, type, health, x, y, level; string name; };
struct Event { int id; string text; };
struct Game { int ap, apMax, vision; vector<Actor> actors; vector<Event> events; };

static string home, dataPath, savePath;
static int settingNo = 0;
static string settingName = "Mutant";
static Game game;	// no game while it has no actor; actors[0] is the player
static const char* saveHeader = "Mutanor saved game 1";

static bool Special(int x, int y, int level)
{
	return ((x * 3 + y * 5 + level) % 7 + 7) % 7 == 4;
}

static bool InView(const Actor& a)
{
	const Actor& p = game.actors[0];
	return a.level == p.level && abs(a.x - p.x) <= game.vision && abs(a.y - p.y) <= game.vision;
}

static Actor* Find(int id)
{
	for (size_t i = 0; i < game.actors.size(); ++i)
	{
		if (game.actors[i].id == id)
			return &game.actors[i];
	}
	return 0;
}

static bool CanAttack(const Actor& a)
{
	const Actor& p = game.actors[0];
	return a.type == 1 && a.level == p.level && abs(a.x - p.x) <= 1 && abs(a.y - p.y) <= 1;
}

static void Log(int id, const string& text)
{
	Event e = { id, text };
	game.events.push_back(e);
}

static string Xml(const string& text)
{
	string out;
	for (size_t i = 0; i < text.size(); ++i)
	{
		switch (text[i])
		{
		case '<': out += "&lt;"; break;
		case '>': out += "&gt;"; break;
		case '&': out += "&amp;"; break;
		default: out += text[i];
		}
	}
	return out;
}

static string GameFile(const char* file)
{
	return *file ? string(file) : savePath + "/current.sav";
}

static void CopyOut(char* buf, const string& s)
{
	strcpy(buf, s.c_str());
}

extern "C" {

int Setup()
{
	const char* env = getenv("MUTANOR_HOME");
	home = env && *env ? env : string(getenv("HOME") ? getenv("HOME") : ".") + "/.mutanor";
	dataPath = home + "/data/";
	savePath = home + "/save";
	mkdir(home.c_str(), 0755);
	mkdir(dataPath.c_str(), 0755);
	mkdir(savePath.c_str(), 0755);
	return 0;
}

int GetDataPath(char* path)
{
	CopyOut(path, dataPath);
	return 0;
}

int GetSaveGamePath(char* path)
{
	CopyOut(path, savePath);
	return 0;
}

int GetPlayerTemplate(int No, char* name)
{
	if (No < 0 || No >= templateCount)
		return 1;
	CopyOut(name, templates[No].name);
	return 0;
}

int GetSetting(char* name)
{
	CopyOut(name, settingName);
	return settingNo;
}

int SetSetting(int No, const char* name)
{
	if (No < 0 || No >= templateCount)
		return 1;
	settingNo = No;
	settingName = name;
	return 0;
}

int NewGame()
{
	const Template& t = templates[settingNo];
	game = Game();
	game.ap = game.apMax = t.ap;
	game.vision = t.vision;
	Actor player = { 1, 2, t.health, 0, 0, 0, settingName };
	game.actors.push_back(player);
	for (size_t i = 0; i < sizeof(mutants) / sizeof(mutants[0]); ++i)
	{
		const Place& m = mutants[i];
		Actor mutant = { (int)i + 2, 1, m.health, m.x, m.y, m.level, m.name };
		game.actors.push_back(mutant);
	}
	return 0;
}

int SaveGame(const char* file)
{
	if (game.actors.empty())
		return 1;
	ofstream out(GameFile(file).c_str());
	out << saveHeader << "\n" << game.ap << " " << game.apMax << " " << game.vision << " " << game.actors.size() << "\n";
	for (size_t i = 0; i < game.actors.size(); ++i)
	{
		const Actor& a = game.actors[i];
		out << a.id << " " << a.type << " " << a.health << " " << a.x << " " << a.y << " " << a.level << " " << a.name << "\n";
	}
	out << game.events.size() << "\n";
	for (size_t i = 0; i < game.events.size(); ++i)
		out << game.events[i].id << " " << game.events[i].text << "\n";
	return out.good() ? 0 : 1;
}

int LoadGame(const char* file)
{
	ifstream in(GameFile(file).c_str());
	string header;
	getline(in, header);
	Game loaded;
	size_t count = 0;
	in >> loaded.ap >> loaded.apMax >> loaded.vision >> count;
	for (size_t i = 0; in && i < count; ++i)
	{
		Actor a;
		in >> a.id >> a.type >> a.health >> a.x >> a.y >> a.level;
		in.get();
		getline(in, a.name);
		loaded.actors.push_back(a);
	}
	in >> count;
	for (size_t i = 0; in && i < count; ++i)
	{
		Event e;
		in >> e.id;
		in.get();
		getline(in, e.text);
		loaded.events.push_back(e);
	}
	if (header != saveHeader || !in || loaded.actors.empty())
		return 1;
	game = loaded;
	return 0;
}

int ResetGame()
{
	game = Game();
	return 0;
}

int GenZoneInfo(int playerNo)
{
	if (game.actors.empty())
		return 1;
	FILE* f = fopen((dataPath + "\\tmp\\zi.xml").c_str(), "w");
	if (!f)
		return 1;
	const Actor& p = game.actors[0];
	int v = game.vision;
	fprintf(f, "<ZoneInfo>\n<Vision>%d</Vision><X>%d</X><Y>%d</Y><Width>%d</Width><Height>%d</Height>\n",
		v, p.x - v, p.y - v, 2 * v + 1, 2 * v + 1);
	fprintf(f, "<AP>%d / %d Action Points</AP>\n", game.ap, game.apMax);
	for (size_t i = 0; i < game.actors.size(); ++i)
	{
		const Actor& a = game.actors[i];
		if (InView(a))
			fprintf(f, "<INFO><ID>%d</ID><Type>%d</Type><Name>%s</Name><Health>%d</Health><Level>%d</Level></INFO>\n",
				a.id, a.type, Xml(a.name).c_str(), a.health, a.level);
	}
	for (int y = p.y - v; y <= p.y + v; ++y)
	{
		for (int x = p.x - v; x <= p.x + v; ++x)
		{
			fprintf(f, "<Area><x>%d</x><y>%d</y>", x, y);
			for (size_t i = 0; i < game.actors.size(); ++i)
			{
				const Actor& a = game.actors[i];
				if (a.x == x && a.y == y && a.level == p.level)
					fprintf(f, "<id>%d</id>", a.id);
			}
			fprintf(f, "%s</Area>\n", Special(x, y, p.level) ? "<Special/>" : "");
		}
	}
	string targets;
	for (size_t i = 0; i < game.actors.size(); ++i)
	{
		if (CanAttack(game.actors[i]))
			targets += "<TargetID>" + to_string(game.actors[i].id) + "</TargetID>";
	}
	fprintf(f, "<ActionList>%s%s%s</ActionList>\n<EventLog>", targets.empty() ? "" : "<PlayerAction><Label>Attack</Label>",
		targets.c_str(), targets.empty() ? "" : "</PlayerAction>");
	for (size_t i = game.events.size(); i-- > 0; )
	{
		const Actor* a = Find(game.events[i].id);
		if (a && InView(*a))
			fprintf(f, "<Event><ID>%d</ID><Text>%s</Text></Event>\n", a->id, Xml(game.events[i].text).c_str());
	}
	fprintf(f, "</EventLog>\n</ZoneInfo>\n");
	return fclose(f) == 0 ? 0 : 1;
}

int ProcessTurn(const char* action)
{
	if (game.actors.empty())
		return 1;
	Actor& p = game.actors[0];
	string cmd = action;
	int climb = (cmd[0] == '+') - (cmd[0] == '-');
	cmd = cmd.substr(climb != 0);
	if (cmd.empty())
	{
		p.level += climb;
		game.ap = game.apMax;
		Log(p.id, p.name + " rests on level " + to_string(p.level));
		return 0;
	}
	if (isdigit(cmd[0]))
	{
		int cost = 1 + (climb != 0);
		if (game.ap < cost)
			return 1;
		int d = cmd[0] - '0';
		game.ap -= cost;
		p.level += climb;
		p.x += (d - 1) % 3 - 1;
		p.y += (d - 1) / 3 - 1;
		Log(p.id, p.name + " moves to " + to_string(p.x) + ", " + to_string(p.y) + " on level " + to_string(p.level));
		return 0;
	}
	size_t digits = cmd.find_first_of("0123456789");
	Actor* target = digits == string::npos ? 0 : Find(atoi(cmd.c_str() + digits));
	if (cmd.substr(0, digits) != "Attack" || !target || !CanAttack(*target) || game.ap < 1)
		return 1;
	game.ap -= 1;
	target->health -= 3;
	if (target->health > 0)
	{
		Log(target->id, p.name + " hits " + target->name + " for 3");
		return 0;
	}
	Log(p.id, p.name + " slays " + target->name);
	game.actors.erase(game.actors.begin() + (target - &game.actors[0]));
	return 0;
}

}
