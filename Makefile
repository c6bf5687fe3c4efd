SOURCES := $(shell find src -name '*.cs')
TESTS := $(wildcard tests/*.cs)
REFS := -r:System -r:System.Data -r:System.Drawing -r:System.Windows.Forms -r:System.Xml
NUNIT := /usr/lib/cli/nunit.framework-2.6.3/nunit.framework.dll

all: build/MutaGui.exe build/libMutaCore.so

build/MutaGui.Mutanor.resources: src/CsWithCpp/bin/MutaGui/MutaGui.resx
	mkdir -p build
	resgen $< $@

build/MutaGui.exe: $(SOURCES) build/MutaGui.Mutanor.resources
	mcs -sdk:4.8 -target:winexe -out:$@ $(REFS) -resource:build/MutaGui.Mutanor.resources $(SOURCES)

build/libMutaCore.so: stubs/MutaCore/MutaCore.cpp
	mkdir -p build
	g++ -shared -fPIC -O2 -o $@ $<

build/MutaGuiTests.dll: $(TESTS) build/MutaGui.exe
	mcs -sdk:4.8 -target:library -out:$@ $(REFS) -r:build/MutaGui.exe -r:$(NUNIT) $(TESTS)

test: all build/MutaGuiTests.dll
	cd build && xvfb-run -a nunit-console -noshadow -nologo MutaGuiTests.dll

run: all
	cd build && mono MutaGui.exe

.PHONY: all test run
