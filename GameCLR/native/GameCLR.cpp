// The native half of the GameCLR module: the game, and the std calls that Module1 imports.
#include <cstddef>
#include <new>
#include <sstream>
#include <string>
#include <vector>

struct HINSTANCE__;

namespace Game {
	namespace Types {
		// The types that Module1.LogEventType names, and the report of an unknown command.
		enum EventType { GameStarted = 0, GameEnded = 1, UnknownCommand = 2, TestEvent = 5 };

		struct Event {
			int reserved;
			int type;
			std::string text;
		};
		static_assert(offsetof(Event, type) == 4 && offsetof(Event, text) == 8, "Module1 reads an Event's type at 4 and its text at 8");
	}

	namespace Modules {
		namespace EventLib {
			typedef void (*EventHandler)(Types::Event* evt);

			struct EventLib {
				std::vector<EventHandler> handlers;
			};
		}

		namespace CommandLib {
			struct CommandLib {
				EventLib::EventLib* events;
			};
		}
	}

	struct GameBase {
		Modules::EventLib::EventLib events;
		Modules::CommandLib::CommandLib commands{&events};
		HINSTANCE__* instance = nullptr;
		long long time = 0;	// ms the game has run

		~GameBase();
	};
	static_assert(sizeof(GameBase) <= 48, "src/Game.cs declares GameBase with 48 bytes");
	static_assert(offsetof(GameBase, events) == 0 && offsetof(GameBase, commands) == 24, "src/Engine.cs finds the game's EventLib at 0 and its CommandLib at 24");
}

using namespace Game;

extern "C" {
	void FireEvent(Modules::EventLib::EventLib* self, Types::Event* evt) {
		for (Modules::EventLib::EventHandler handler : self->handlers) {
			handler(evt);
		}
	}
	static void Fire(Modules::EventLib::EventLib* events, Types::EventType type, std::string text) {
		Types::Event evt{0, type, text};
		FireEvent(events, &evt);
	}
	void RegisterEventHandler(Modules::EventLib::EventLib* self, Modules::EventLib::EventHandler handler) {
		self->handlers.push_back(handler);
	}

	// Runs the command that a line names: "test" fires the test event.
	void RunCommand(Modules::CommandLib::CommandLib* self, const char* commandLine) {
		std::string command;
		std::istringstream(commandLine) >> command;
		if (command == "test") {
			Fire(self->events, Types::TestEvent, "Test Event");
		} else if (!command.empty()) {
			Fire(self->events, Types::UnknownCommand, "Unknown command: " + command);
		}
	}

	GameBase* ConstructGame(GameBase* self) {
		return new (self) GameBase();
	}
	void InitGame(GameBase* self, HINSTANCE__* instance) {
		self->instance = instance;
		Fire(&self->events, Types::GameStarted, "Game Started");
	}
	void UpdateGame(GameBase* self, long long queryTime) {
		self->time += queryTime;
	}
	void DestructGame(GameBase* self) {
		self->~GameBase();
	}

	const char* GetStringChars(std::string* self) {
		return self->c_str();
	}
	std::string* NativeStringAssign(std::string* self, std::string* right) {
		return &(*self = *right);
	}
	std::wstring* NativeWStringAssign(std::wstring* self, std::wstring* right) {
		return &(*self = *right);
	}
}

GameBase::~GameBase() {
	Fire(&events, Types::GameEnded, "Game Ended");
}
