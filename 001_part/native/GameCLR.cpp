// The native half of the GameCLR module: the game, and the std calls that Module1 imports.
#include <new>
#include <string>

struct HINSTANCE__;

namespace Game {
	class GameBase {
	public:
		void Init(HINSTANCE__* instance) {
			this->instance = instance;
		}
		void Update(long long time) {
			this->time += time;
		}
	private:
		HINSTANCE__* instance = nullptr;
		long long time = 0;	// ms the game has run
	};
}
static_assert(sizeof(Game::GameBase) <= 16, "src/Game.cs declares GameBase with 16 bytes");

extern "C" {
	Game::GameBase* ConstructGame(Game::GameBase* self) {
		return new (self) Game::GameBase();
	}
	void InitGame(Game::GameBase* self, HINSTANCE__* instance) {
		self->Init(instance);
	}
	void UpdateGame(Game::GameBase* self, long long queryTime) {
		self->Update(queryTime);
	}
	void DestructGame(Game::GameBase* self) {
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
