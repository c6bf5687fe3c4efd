// Stand-in for the game core MutaCore.dll, which this repository does not hold.
// A small C++ library with the entry points of src/gui/Itfc.cs (extern "C", cdecl, 0 = done),
// built as libMutaCore.so beside MutaGui.exe. Its folder is $MUTANOR_HOME (default ~/.mutanor).
#include <cstdlib>
#include <cstring>
#include <string>
#include <sys/stat.h>

using namespace std;

struct Template { const char* name; int health, ap, vision; };
static const Template templates[] = { { "Brute", 30, 4, 2 }, { "Runner", 15, 6, 2 }, { "Seer", 12, 5, 3 } };
static const int templateCount = sizeof(templates) / sizeof(templates[0]);

static string home, dataPath, savePath;
static int settingNo = 0;
static string settingName = "Mutant";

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

}
